/// <summary>
/// The four sides of a gate, listed clockwise starting from Up.
/// </summary>
public enum GateSide
{
    Up,
    Right,
    Down,
    Left
}
