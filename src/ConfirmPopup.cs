/*
 * Message popup with a close button and an optional second button that runs a callback. Init
 * centers the close button horizontally when no second button is needed and puts it back at its
 * first-seen position otherwise.
 */
using UnityEngine;

public class ConfirmPopup : IngamePopup {
    [Required]
    public UILabel Header;
    public UIButton ConfirmButton;
    public UILabel ConfirmLabel;
    internal System.Action secondButtonAction;
    private Vector3? viewCloseButtonPosition;

    public static void ShowPopup(string headerText, System.Action onClose = null) {
        ShowPopup(headerText, string.Empty, null, onClose);
    }

    public static void ShowPopup(string headerText, string secondButtonText, System.Action secondButtonAction, System.Action onClose = null) {
        ConfirmPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(ConfirmPopup)) as ConfirmPopup;
        popup.onClose = onClose;
        popup.Init(headerText, secondButtonText, secondButtonAction);
        popup.StartAnimation();
    }

    internal void Init(string headerText, string secondButtonText, System.Action secondButtonAction) {
        Header.text = headerText;
        // The close button's starting position is captured on the first Init only, so later
        // centering does not overwrite it.
        viewCloseButtonPosition = viewCloseButtonPosition ?? CloseButton.transform.localPosition;
        // The second button needs both a label and an action; if either is missing, the
        // single-button layout is used.
        if (string.IsNullOrEmpty(secondButtonText) || secondButtonAction == null) {
            NGUITools.SetActiveSelf(ConfirmButton.gameObject, false);
            CloseButton.transform.localPosition = new Vector2(0, CloseButton.transform.localPosition.y);
        }
        else {
            NGUITools.SetActiveSelf(ConfirmButton.gameObject, true);
            CloseButton.transform.localPosition = viewCloseButtonPosition.Value;
            ConfirmLabel.text = secondButtonText;
            this.secondButtonAction = secondButtonAction;
        }
    }

    protected override void ManualStart() {
        // Set replaces earlier click handlers, and the popup is cancelled before the callback
        // runs.
        EventDelegate.Set(ConfirmButton.onClick, delegate {
            Cancel();
            if (secondButtonAction != null) {
                secondButtonAction();
            }
        });
    }
}
