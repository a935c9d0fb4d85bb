/// <summary>
/// Shows a stackable spell; its use button closes the popup and casts the spell.
/// </summary>
public class SpellPopup : IngamePopup {
    public UILabel spellName;
    public UISprite spellIcon;
    public UIButton useButton;

    /// <summary>
    /// Kept from ShowPopup so that Use casts the spell the popup was opened for.
    /// </summary>
    private SpellKind spellKind;

    public static void ShowPopup(SpellKind spellKind, System.Action onClose, bool showBuyButton, bool showDescription, bool showUseButton, bool onlyUse, bool showFinger) {
        SpellPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(SpellPopup)) as SpellPopup;
        popup.spellKind = spellKind;
        popup.onClose = onClose;
        // The title is the spell's units text for a count of one.
        popup.spellName.text = LanguageUtils.GetUnits(1, spellKind.ToString());
        popup.spellIcon.spriteName = "Booster" + spellKind;
        popup.spellIcon.MakePixelPerfect();
        popup.StartAnimation();
    }

    protected override void ManualStart() {
        // Set replaces any earlier handler, so reusing the preloaded popup does not stack Use
        // calls.
        EventDelegate.Set(useButton.onClick, Use);
    }

    private void Use() {
        // The popup closes first; the cast then runs for the kind stored when the popup was shown.
        Close();
        The.gameLogicAbstract.CastBooster(spellKind);
    }
}
