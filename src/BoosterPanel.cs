using UnityEngine;

/// <summary>
/// The in-game booster buttons; with no panel on screen an update reports the booster's price and the ruby balance.
/// </summary>
public static class BoosterPanel {
    public static void UpdateBoosterButton(SpellKind spellKind) {
        Debug.Log(string.Format("Booster button {0}: price {1}, rubies {2}",
            spellKind, The.rubySetup.GetBoosterPrice(spellKind), Wealth.Get(WealthType.RUBIES)));
    }
}
