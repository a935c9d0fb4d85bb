using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One day of the daily bonus strip: its number, its reward and whether it is past, today or to come.
/// </summary>
public class DailyBonusButton : MonoBehaviour {
    public int day;
    public UILabel dayLabel, rewardLabel;
    public UISprite icon, background;

    public void SetConfig(List<Reward> config) {
        Reward reward = config[day];
        dayLabel.text = string.Format(Localization.Get("Day"), day + 1);
        rewardLabel.text = RewardHelper.GetRewardName(reward, true);
        icon.spriteName = RewardHelper.GetRewardSpriteName(reward);
    }

    public void SetTodaysDesign() {
        background.spriteName = "DayToday";
    }

    public void SetPastDesign() {
        background.spriteName = "DayPast";
    }

    public void SetFutureDesign() {
        background.spriteName = "DayFuture";
    }
}
