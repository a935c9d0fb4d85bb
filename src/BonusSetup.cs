/*
 * Builds a fixed table of bonus definitions once, in the static constructor, and serves lookups
 * from it by kind; every instance shares the same table.
 */
using System.Collections.Generic;

public class BonusSetup : BonusSetupAbstract
{
    private static Dictionary<BonusKind, Bonus> bonuses;
    
    static BonusSetup()
    {
        // The table is filled in a local first and is published to the static field only when
        // complete.
        Dictionary<BonusKind, Bonus> bonuses = new Dictionary<BonusKind, Bonus>();
        bonuses.Add(BonusKind.VipBonusRubies, new VipBonus("vipBonusRubies", new Reward(RewardType.RUBIES, 100)));
        bonuses.Add(BonusKind.ChainedBonus, new ChainedBonus("chainedBonus", new List<Reward>
        {
            new Reward(SpellKind.Shuffle, 1),
            new Reward(SpellKind.Joker, 1),
            new Reward(SpellKind.Mega, 1),
            new Reward(RewardType.RUBIES, 20),
            new Reward(SpellKind.Killer, 1),
            new Reward(SpellKind.Shuffle, 1),
            new Reward(RewardType.RUBIES, 50)
        }, 7));
        bonuses.Add(BonusKind.RegistrationBonus, new OneTimeBonus("registrationBonus", new Reward(RewardType.RUBIES, 10)));
        BonusSetup.bonuses = bonuses;
    }

    public override Bonus GetBonus(BonusKind bonusKind)
    {
        // Only the three kinds added above are present, so any other kind makes the indexer throw
        // KeyNotFoundException.
        return bonuses[bonusKind];
    }
}
