using UnityEngine;

/// <summary>
/// Posts bonuses to the social network when the player is logged in.
/// </summary>
public static class Share {
    public static bool CanShare() {
        return SocialNetwork.loggedIn;
    }

    public static bool AutoShare() {
        return CanShare() && PlayerPrefs.GetInt("AutoShare", 0) == 1;
    }

    public static void ShareBonus(BonusResponse bonus, bool automatic) {
        if (!CanShare()) {
            return;
        }
        Debug.Log("Sharing bonus, automatic: " + automatic);
        SocialNetwork.Post(string.Format(Localization.Get("ShareBonusText"), RewardHelper.GetRewardName(bonus, true)));
    }
}
