/*
 * Lets the player pick a campaign on a scrolled strip of campaign buttons driven by a progress
 * value from 0 to 1. ShowPopup loads saves and opens the screen only when at least two campaigns
 * and the prefab exist; otherwise it starts the furthest campaign directly. Each scroll
 * notification moves an indicator, scales the current button between the small and big sizes,
 * disables its neighbours, and enables the left and right arrows by position. The first four
 * notifications also re-center on currentCampaign. A chosen campaign goes to setCampaignAction
 * when one was given, else to ProgressLogic.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampaignSelectionScreen : IngamePopup {
    public List<CampaignSelectionButton> campaignButtonList;
    public UIProgressBar progress;
    public Transform progressShow;
    public GameObject leftButton;
    public GameObject rightButton;
    internal System.Action<Campaign> setCampaignAction;

    public bool prevNextSizeChange;

    public bool useWideScale;

    /// <summary>
    /// Inspector scales; Start copies the wide pair into smallerScaleReal and biggerScaleReal when
    /// useWideScale is on and the screen is wide, else the normal pair.
    /// </summary>
    public float biggerSizeScale = 1.070863f;
    public float smallerSizeScale = 0.3491234f;
    public float biggerSizeScaleWide = 1.070863f;
    public float smallerSizeScaleWide = 0.3491234f;

    private float smallerScaleReal;
    private float biggerScaleReal;

    public Campaign currentCampaign;

    /// <summary>
    /// Counts the scroll notifications that re-ran centering; it is never reset here, so only the
    /// first four per instance do.
    /// </summary>
    private int firstNotify = 0;

    public static bool PopupExists() {
        if (The.campaigns.GetCampaignCount() < 2) {
            Debug.Log("No campaign selection screen - too less campaigns!");
            return false;
        }
        return PrefabLibrary.PopupExists(typeof(CampaignSelectionScreen));
    }

    public static void ShowPopup(Campaign campaign, System.Action<Campaign> setCampaignAction = null, System.Action onClose = null) {
        Saves.CheckProgress();
        Saves.LoadSaveOrCreateNew();

        if (PopupExists()) {
            CampaignSelectionScreen popup = PrefabLibrary.GetPreloadedPopup(typeof(CampaignSelectionScreen)) as CampaignSelectionScreen;
            popup.onClose = onClose;
            popup.Init(campaign);
            popup.StartAnimation();
            // setCampaignAction is assigned only after Init and StartAnimation have run.
            popup.setCampaignAction = setCampaignAction;
            ZenmerexHelper.Check();
        }
        else {
            ProgressLogic.StartMaxCampaign();
        }
    }

    protected override void ManualStart() {
        // Map music plays while the screen is open, and BeforeClose restores the previous track.
        Music.Play(MusicTrackKind.Map, true);
    }

    protected override void BeforeClose() {
        Music.RestorePrevious();
    }

    private void Start() {
        smallerScaleReal = smallerSizeScale;
        biggerScaleReal = biggerSizeScale;
        if (useWideScale && ScreenSizeListener.IsWide()) {
            smallerScaleReal = smallerSizeScaleWide;
            biggerScaleReal = biggerSizeScaleWide;
        }
    }

    private void Init(Campaign campaign) {
        currentCampaign = campaign;

        foreach (CampaignSelectionButton button in campaignButtonList) {
            button.campaignSelectionScreen = this;
        }

        InitCampaign();
    }

    protected internal override bool AutofocusSetFromCode() {
        return true;
    }

    public void NotifyScroll() {
        if (progressShow != null) {
            // The indicator moves across 200 units: value 0 puts it at x = 100, 0.5 at 0 and 1 at
            // -100.
            progressShow.localPosition = new Vector3(-200 * (progress.value - 0.5f), 0, 0);
        }

        ScaleNextPrevButtonsFloat();
        SyncNextPrevButtons(GetCurrentIndex());

        if (firstNotify <= 3) {
            InitCampaign();
            firstNotify++;
        }
    }

    private int GetCurrentIndex() {
        if (campaignButtonList == null || campaignButtonList.Count <= 1) {
            return 0;
        }
        if (progress == null) {
            return 0;
        }
        // Each button takes an equal step of the 0..1 range; with four buttons the step is 1/3, so
        // value 0.4 gives 1.2 and index 1, and value 0.5 gives 1.5, which Math.Round rounds to the
        // even 2.
        float step = 1.0f / (campaignButtonList.Count - 1);
        int index = (int)System.Math.Round(progress.value / step);
        return index;
    }

    private float GetCurrentIndexFloat() {
        if (campaignButtonList == null || campaignButtonList.Count <= 1) {
            return 0;
        }
        float step = 1.0f / (campaignButtonList.Count - 1);
        float index = progress.value / step;
        return index;
    }

    public void ScaleNextPrevButtonsFloat() {
        int currentActiveIndex = GetCurrentIndex();
        if (prevNextSizeChange) {
            GameObject prev = GetCampaignButton(currentActiveIndex - 1);
            GameObject next = GetCampaignButton(currentActiveIndex + 1);
            GameObject curr = GetCampaignButton(currentActiveIndex);

            // k is the signed, doubled distance from the nearest index, from -1 to 1, and t is 1
            // when centered on a button and 0 halfway between two. E.g. four buttons at value 0.25
            // give float index 0.75, index 1, k = -0.5 and t = 0.5, so the current button sits
            // midway between both scales.
            float k = (GetCurrentIndexFloat() - currentActiveIndex) * 2;
            float t = Mathf.Abs(Mathf.Abs(k) - 1);

            // Only the two neighbours are shrunk and disabled; buttons further away keep their
            // last scale and state.
            if (prev != null) {
                prev.transform.localScale = Vector2.one * smallerScaleReal;
                UIUtils.SetEnabled(prev.transform, false);
            }
            if (next != null) {
                next.transform.localScale = Vector2.one * smallerScaleReal;
                UIUtils.SetEnabled(next.transform, false);
            }
            if (curr != null) {
                curr.transform.localScale = Vector2.Lerp(Vector2.one * smallerScaleReal, Vector2.one * biggerScaleReal, t);
                UIUtils.SetEnabled(curr.transform, true);
            }
        }
    }

    private int prevScaledIndex = -1;

    public void SyncNextPrevButtons(int currentActiveIndex) {
        // prevScaledIndex starts at -1 so the first call always updates; after that the arrows
        // change only when the index changes.
        if (currentActiveIndex == prevScaledIndex) {
            return;
        }
        prevScaledIndex = currentActiveIndex;

        Debug.Log("Current active:" + currentActiveIndex);

        if (leftButton != null) {
            // Left is disabled on the first button, right on the last.
            UIUtils.SetEnabled(leftButton.transform, currentActiveIndex != 0);
        }
        if (rightButton != null) {
            UIUtils.SetEnabled(rightButton.transform, currentActiveIndex < campaignButtonList.Count - 1);
        }
    }

    private GameObject GetCampaignButton(int buttonIndex) {
        if (buttonIndex < 0) {
            return null;
        }
        // Out-of-range indexes and empty slots give null, which the scaling code skips.
        if (campaignButtonList.Count <= buttonIndex) {
            return null;
        }
        CampaignSelectionButton button = campaignButtonList[buttonIndex];
        if (button == null) {
            return null;
        }
        return button.scalePanel.gameObject;
    }

    public void CenterCurrentCampaignButton() {
        Debug.Log("CenterCurrentCampaignButton: " + currentCampaign);

        int i = 0;
        foreach (CampaignSelectionButton button in campaignButtonList) {
            // The first button whose campaign matches sets the bar to its share, e.g. index 2 of 4
            // gives 2/3; if none matches, nothing changes.
            if (button.campaign == currentCampaign) {
                if (progress != null) {
                    progress.value = (float)i / (campaignButtonList.Count - 1);
                }
                SyncNextPrevButtons(i);

                Debug.Log("Centering: " + currentCampaign, button.gameObject);
                button.CenterCampaignButton();
                break;
            }
            i++;
        }
    }

    private void InitCampaign() {
        // Centering sets the progress value before scaling reads it.
        CenterCurrentCampaignButton();
        ScaleNextPrevButtonsFloat();
    }

    internal void DisableAllButtons() {
        foreach (CampaignSelectionButton button in campaignButtonList) {
            button.Disable();
        }
    }

    public void StartCampaign(Campaign campaign) {
        if (setCampaignAction != null) {
            setCampaignAction.Invoke(campaign);
        }
        else {
            ProgressLogic.StartCampaign(campaign);
        }
    }
}
