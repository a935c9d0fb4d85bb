/// <summary>
/// Generator states; Default is the only value defined.
/// </summary>
public enum GeneratorState
{
    Default
}
