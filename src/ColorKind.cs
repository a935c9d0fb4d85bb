/// <summary>
/// Colours, Random first; GameLogic.GetSprite appends the name, as in NormalRed.
/// </summary>
public enum ColorKind
{
    Random,
    Red,
    Green,
    Blue,
    Yellow,
    Purple
}
