using System.Collections.Generic;

/// <summary>
/// A bonus given on consecutive days, one reward per day.
/// </summary>
public class ChainedBonus : Bonus
{
    public List<Reward> rewards;
    public int count;

    public ChainedBonus(string id, List<Reward> rewards, int count) : base(id)
    {
        this.rewards = rewards;
        this.count = count;
    }
}
