/// <summary>
/// Moves, time and the armed booster of the running game; counts booster buys.
/// </summary>
public class GameLogic : GameLogicAbstract {
    public int moves;
    public int time;
    public int spellBuys;
    public SpellKind armedBooster;

    public override void OnSpellBuy() {
        spellBuys++;
    }

    public override void CastBooster(SpellKind spellKind) {
        switch (spellKind) {
            case SpellKind.AddMoves:
                moves += The.rubySetup.GetBoosterCount(spellKind);
                break;
            case SpellKind.AddTime:
                time += The.rubySetup.GetBoosterCount(spellKind);
                break;
            default:
                armedBooster = spellKind;
                break;
        }
    }

    /// <summary>
    /// Coloured kinds add the colour, for example "NormalRed"; others are the kind's name.
    /// </summary>
    public static string GetSprite(ItemKind itemKind, ColorKind color) {
        if (CandyHelper.HasColor(itemKind)) {
            return itemKind.ToString() + color;
        }
        return itemKind.ToString();
    }
}
