/// <summary>
/// The bonuses the game can give, looked up by kind.
/// </summary>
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
