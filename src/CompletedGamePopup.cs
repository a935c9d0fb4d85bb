/*
 * Shows the game-completed popup with focus on its more-games button or, when no prefab exists, a
 * ConfirmPopup whose header joins the completion title and description with a blank line.
 */
using UnityEngine;

public class CompletedGamePopup : IngamePopup {
    [Required]
    public MoreGamesButton moreGames;

    public static bool PopupExists() {
        return PrefabLibrary.PopupExists(typeof(CompletedGamePopup));
    }

    public static void ShowPopup() {
        if (PopupExists()) {
            CompletedGamePopup popup = PrefabLibrary.GetPreloadedPopup(typeof(CompletedGamePopup)) as CompletedGamePopup;
            popup.StartAnimation();
            if (popup.moreGames != null) {
                AutoFocusButton.Set(popup.moreGames.gameObject);
            }
        }
        else {
            ConfirmPopup.ShowPopup(Localization.Get("GameCompletedHeader") + "\n\n" +
                                   Localization.Get("GameCompletedDescr"));
        }
    }
}
