/*
 * Shows and hides a popup's GameObject and calls the subclass hooks in a fixed order.
 * StartAnimation activates the object and runs ManualAwake on the first showing only. It then
 * wires the close button to Cancel, runs ManualStart, sets the default focus and ends with
 * AfterStartAnimation. Close runs BeforeClose, deactivates the object and only then calls onClose.
 */
using UnityEngine;

/// <summary>
/// Base of every popup: shown by StartAnimation, hidden by Close, with hooks for the subclasses.
/// </summary>
public abstract class IngamePopup : MonoBehaviour {
    public UIButton CloseButton;
    public System.Action onClose;

    private bool manualAwakeDone;

    public void StartAnimation() {
        NGUITools.SetActive(gameObject, true);
        if (!manualAwakeDone) {
            manualAwakeDone = true;
            ManualAwake();
            // If ManualAwake deactivates the popup, this showing stops here, and later calls go
            // straight on because ManualAwake is never run again.
            if (!gameObject.activeSelf) {
                return;
            }
        }
        if (CloseButton != null) {
            // EventDelegate.Set replaces the list instead of adding to it, so showing the popup
            // again does not stack handlers.
            EventDelegate.Set(CloseButton.onClick, Cancel);
        }
        ManualStart();
        // The close button gets focus only when the subclass has not set the focus itself.
        if (!AutofocusSetFromCode() && CloseButton != null) {
            AutoFocusButton.Set(CloseButton.gameObject);
        }
        AfterStartAnimation();
    }

    public void Close() {
        BeforeClose();
        NGUITools.SetActive(gameObject, false);
        if (onClose != null) {
            onClose();
        }
    }

    public void Cancel() {
        Close();
    }

    protected virtual void ManualAwake() {
    }

    protected virtual void ManualStart() {
    }

    protected virtual void AfterStartAnimation() {
    }

    protected virtual void BeforeClose() {
    }

    protected internal virtual bool AutofocusSetFromCode() {
        return false;
    }

    protected internal virtual int GetMinVersion() {
        return 0;
    }

    protected internal virtual int GetVersion() {
        return 0;
    }

    protected void SetAutoFocusButton(GameObject button) {
        AutoFocusButton.Set(button);
    }
}
