/// <summary>
/// Gravity directions; Down is the only value defined.
/// </summary>
public enum GravityDirection
{
    Down
}
