/// <summary>
/// A small popup with an icon and a line of text.
/// </summary>
public class SmallItemPopup : IngamePopup {
    public UISprite icon;
    public UILabel text;

    public static void ShowPopup(Icons icon, string text, System.Action onClose) {
        SmallItemPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(SmallItemPopup)) as SmallItemPopup;
        popup.icon.spriteName = "Icon" + icon;
        popup.text.text = text;
        popup.onClose = onClose;
        popup.StartAnimation();
    }
}

public enum Icons {
    Ruby,
    Warning
}
