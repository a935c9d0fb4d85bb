using System.Collections.Generic;

/// <summary>
/// The reward given today, with the day in the chain and the rewards of all days.
/// </summary>
public class BonusResponse : Reward
{
    public int day;
    public List<Reward> config;

    public BonusResponse(Reward reward, int day, List<Reward> config) : base(reward.rewardType, reward.count)
    {
        spellKind = reward.spellKind;
        this.day = day;
        this.config = config;
    }
}
