/// <summary>
/// Pack prices of the current partner, and purchases through the payment service.
/// </summary>
public static class Payments {
    /// <summary>
    /// False until The.paymentService is assigned, which GameStart.Awake does.
    /// </summary>
    public static bool PaymentServiceExists() {
        return The.paymentService != null;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a kind missing from the partner's
    /// table, so callers must pass listed kinds.
    /// </summary>
    public static ItemPrice GetPrice(PurchaseKind kind) {
        return The.partnerSetup.currentPartnerConfig.prices[kind];
    }

    /// <summary>
    /// The ruby count as ItemPrice.GetValue gives it; GetItemBaseValue returns the stored
    /// baseRubies instead.
    /// </summary>
    public static int GetItemValue(PurchaseKind kind) {
        return GetPrice(kind).GetValue();
    }

    public static float GetItemPriceFloat(PurchaseKind kind) {
        return GetPrice(kind).price;
    }

    public static int GetItemBaseValue(PurchaseKind kind) {
        return GetPrice(kind).baseRubies;
    }

    public static void Purchase(PurchaseKind kind) {
        The.paymentService.Purchase(kind);
    }
}
