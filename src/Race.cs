/// <summary>
/// An enum with no named values; a default Race is zero.
/// </summary>
public enum Race
{
}
