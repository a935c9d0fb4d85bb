using UnityEngine;

public class ShareButtons : MonoBehaviour {
    public UIButton shareButton;

    public void SyncShareButton(System.Action action) {
        EventDelegate.Set(shareButton.onClick, () => action());
    }
}
