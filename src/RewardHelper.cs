/// <summary>
/// Display name and sprite of a reward.
/// </summary>
public static class RewardHelper {
    public static string GetRewardName(Reward reward, bool withCount) {
        // Rubies share the key RUBIES, while a spell uses its kind's name as the units key.
        string key = reward.rewardType == RewardType.RUBIES ? "RUBIES" : reward.spellKind.ToString();
        string units = LanguageUtils.GetUnits(reward.count, key);
        return withCount ? reward.count + " " + units : units;
    }

    public static string GetRewardSpriteName(Reward reward) {
        // Spell sprites are named Booster plus the kind, for example BoosterShuffle, the same name
        // SpellPopup gives its icon.
        return reward.rewardType == RewardType.RUBIES ? "Ruby" : "Booster" + reward.spellKind;
    }
}
