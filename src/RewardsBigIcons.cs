/*
 * Shows the big reward icons whose type matches a bonus's reward type and hides the rest. Set
 * skips null entries, and SetSprite keeps the current sprite when the name is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardsBigIcons : MonoBehaviour {
    public RewardType rewardType;
    public UISprite icon;

    public static void Set(List<RewardsBigIcons> icons, BonusResponse bonus) {
        foreach (RewardsBigIcons i in icons) {
            if (i == null) {
                continue;
            }
            if (i.rewardType == bonus.rewardType) {
                NGUITools.SetActive(i.gameObject, true);
                i.SetSprite(RewardHelper.GetRewardSpriteName(bonus));
            }
            else {
                NGUITools.SetActive(i.gameObject, false);
            }
        }
    }

    private void SetSprite(string spriteName) {
        if (icon != null && !string.IsNullOrEmpty(spriteName)) {
            icon.spriteName = spriteName;
        }
    }
}
