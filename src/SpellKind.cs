/// <summary>
/// Spell kinds; each name also forms a sprite name, Booster plus the kind.
/// </summary>
public enum SpellKind
{
    None,
    Shuffle,
    Joker,
    Mega,
    Killer,
    AddMoves,
    AddTime
}
