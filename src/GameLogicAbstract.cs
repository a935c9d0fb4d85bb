/// <summary>
/// The running game as the booster popups see it.
/// </summary>
public abstract class GameLogicAbstract {
    public abstract void OnSpellBuy();

    public abstract void CastBooster(SpellKind spellKind);
}
