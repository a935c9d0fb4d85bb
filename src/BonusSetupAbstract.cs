public abstract class BonusSetupAbstract
{
    public abstract Bonus GetBonus(BonusKind bonusKind);
}

public enum BonusKind
{
    VipBonusRubies,
    ChainedBonus,
    RegistrationBonus
}
