/*
 * Shows the daily bonus reward, marks the day buttons as past, today or future, and offers sharing
 * when it is available. SetBonus fills everything from the BonusResponse before StartAnimation.
 * The share button closes the popup and then shares the same bonus.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusPopup : IngamePopup {
    public List<DailyBonusButton> Days;

    public UILabel HeaderLabel;

    public UILabel RewardLabel;

    public List<RewardsBigIcons> icons;

    public GameObject ShareButtons;
    [Required]
    public ShareButtons shareButtons;

    public GameObject CloseButtons;

    private BonusResponse bonus;

    public static void ShowPopup(BonusResponse bonusResponse, System.Action onCloseAction = null) {
        ShowPopupInternal(bonusResponse, onCloseAction);
    }

    private static void ShowPopupInternal(BonusResponse bonusResponse, System.Action onCloseAction = null) {
        if (!PrefabLibrary.PopupExists(typeof(DailyBonusPopup))) {
            // Without the prefab, only a warning is logged and onCloseAction is never called.
            Debug.LogWarning("Popup not found: DailyBonusPopup");
            return;
        }
        DailyBonusPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(DailyBonusPopup)) as DailyBonusPopup;
        popup.SetBonus(bonusResponse);
        popup.onClose = onCloseAction;
        popup.StartAnimation();
    }


    public void ShareAction() {
        Close();
        ShareActionAutomatic(false);
    }

    private void ShareActionAutomatic(bool automatic) {
        Share.ShareBonus(bonus, automatic);
    }

    internal void SetBonus(BonusResponse newbonus) {
        bonus = newbonus;

        // Auto-share runs while the popup is being filled, before it is shown.
        if (Share.AutoShare()) {
            ShareActionAutomatic(true);
        }

        if (shareButtons == null) {
            shareButtons = ShareButtons.GetComponent<ShareButtons>();
        }

        shareButtons.SyncShareButton(ShareAction);

        // Exactly one of the share and close button groups is active.
        if (Share.CanShare()) {
            NGUITools.SetActiveSelf(ShareButtons, true);
            NGUITools.SetActiveSelf(CloseButtons, false);
        }
        else {
            NGUITools.SetActiveSelf(ShareButtons, false);
            NGUITools.SetActiveSelf(CloseButtons, true);
        }

        RewardLabel.text = RewardHelper.GetRewardName(bonus, true);

        RewardsBigIcons.Set(icons, bonus);

        // The day index wraps on the number of day buttons and is written back into the response,
        // e.g. day 9 with 7 buttons becomes 2 and the header shows 3.
        bonus.day %= Days.Count;
        HeaderLabel.text = string.Format(Localization.Get("DailyCongratsDescrLong"), bonus.day + 1);

        foreach (DailyBonusButton button in Days) {
            // Each button is compared by its own day field, not by its list position.
            int i = button.day;
            button.SetConfig(newbonus.config);

            if (i == bonus.day) {
                button.SetTodaysDesign();
            }
            else if (i < bonus.day) {
                button.SetPastDesign();
            }
            else {
                button.SetFutureDesign();
            }
        }
    }
}
