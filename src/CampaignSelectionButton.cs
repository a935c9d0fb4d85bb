using UnityEngine;

/// <summary>
/// One campaign in the selection carousel; a click closes the screen and starts the campaign.
/// </summary>
public class CampaignSelectionButton : MonoBehaviour {
    public Campaign campaign;
    public Transform scalePanel;
    public CampaignSelectionScreen campaignSelectionScreen;

    public void CenterCampaignButton() {
        AutoFocusButton.Set(gameObject);
    }

    public void Disable() {
        UIUtils.SetEnabled(transform, false);
    }

    public void OnClick() {
        campaignSelectionScreen.DisableAllButtons();
        campaignSelectionScreen.Close();
        campaignSelectionScreen.StartCampaign(campaign);
    }
}
