using System.Collections.Generic;

/// <summary>
/// What a partner allows: real-money purchases, login providers and the pack prices.
/// </summary>
public class PartnerConfig
{
    public bool realMoneyPurchaseDisabled;
    public bool canLoginWithFb;
    public bool canLoginWithGoogle;
    public bool canLoginWithKakao;
    public Dictionary<PurchaseKind, ItemPrice> prices = new Dictionary<PurchaseKind, ItemPrice>();
}
