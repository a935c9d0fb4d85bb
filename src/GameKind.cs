/// <summary>
/// Game kinds: the default game or a new game.
/// </summary>
public enum GameKind
{
    Default,
    NewGame
}
