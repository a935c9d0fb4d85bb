/// <summary>
/// Board cell kinds: normal, moving jelly and four numbered jelly kinds.
/// </summary>
public enum CellKind
{
    Normal,
    MovingJelly,
    Jelly1,
    Jelly2,
    Jelly3,
    Jelly4
}
