/// <summary>
/// Monster kinds; the enum declares no values.
/// </summary>
public enum MonsterKind
{
}
