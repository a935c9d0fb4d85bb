/// <summary>
/// Ruby economy: booster prices and counts, starting rubies, lives, and the pack for a fast purchase.
/// </summary>
public class RubySetup {
    public int MaxLives = 5;

    public int StartingRubies() {
        return 50;
    }

    public int GetBoosterPrice(SpellKind spellKind) {
        switch (spellKind) {
            case SpellKind.AddMoves:
            case SpellKind.AddTime:
                return 30;
            default:
                return 20;
        }
    }

    public int GetBoosterCount(SpellKind spellKind) {
        switch (spellKind) {
            case SpellKind.AddMoves:
                return 5;
            case SpellKind.AddTime:
                return 15;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Picks the cheapest available pack whose rubies cover the booster's price.
    /// </summary>
    public bool UseFastPurchase(SpellKind spellKind, out PurchaseKind purchaseKind) {
        purchaseKind = PurchaseKind.None;
        if (!Payments.PaymentServiceExists()) {
            return false;
        }
        int boosterPrice = GetBoosterPrice(spellKind);
        foreach (PurchaseKind kind in The.paymentService.ListAvailableForSellRubiesPacks()) {
            if (Payments.GetItemValue(kind) >= boosterPrice
                && (purchaseKind == PurchaseKind.None || Payments.GetItemPriceFloat(kind) < Payments.GetItemPriceFloat(purchaseKind))) {
                purchaseKind = kind;
            }
        }
        return purchaseKind != PurchaseKind.None;
    }
}
