/// <summary>
/// The game's campaigns; Campaigns never lists None as playable.
/// </summary>
public enum Campaign
{
    None,
    Candy,
    Jelly,
    Chocolate
}
