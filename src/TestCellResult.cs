/// <summary>
/// An enum whose only named value is None, which is zero.
/// </summary>
public enum TestCellResult
{
    None
}
