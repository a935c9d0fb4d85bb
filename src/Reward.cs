/// <summary>
/// A number of rubies or of one spell.
/// </summary>
public class Reward
{
    public RewardType rewardType;
    public SpellKind spellKind;
    public int count;

    public Reward(RewardType rewardType, int count)
    {
        this.rewardType = rewardType;
        this.count = count;
    }

    public Reward(SpellKind spellKind, int count)
    {
        rewardType = RewardType.SPELL;
        this.spellKind = spellKind;
        this.count = count;
    }
}

public enum RewardType
{
    RUBIES,
    SPELL
}
