using UnityEngine;

/// <summary>
/// The share button of a popup; a click runs the action it is synced with.
/// </summary>
public class ShareButtons : MonoBehaviour {
    public UIButton shareButton;

    public void SyncShareButton(System.Action action) {
        EventDelegate.Set(shareButton.onClick, () => action());
    }
}
