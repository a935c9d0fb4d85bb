/*
 * Lists the ruby packs on sale and buys one. The list comes from the current partner's price
 * table, in enum order, and keeps kinds with a non-null, not hidden price of the ruby purchase
 * type. Purchase reads the pack's ruby value before calling the store, then adds the rubies
 * locally only when the store's callback reports payment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sells ruby packs through the store and credits the rubies of a paid pack.
/// </summary>
public class PaymentService {
    public PurchaseKind[] ListAvailableForSellRubiesPacks() {
        Dictionary<PurchaseKind, ItemPrice> prices = The.partnerSetup.currentPartnerConfig.prices;
        List<PurchaseKind> packs = new List<PurchaseKind>();
        foreach (PurchaseKind kind in Enum.GetValues(typeof(PurchaseKind))) {
            ItemPrice price;
            // None is never offered, and a kind missing from the price table is skipped instead of
            // throwing.
            if (kind != PurchaseKind.None && prices.TryGetValue(kind, out price) && price != null
                && price.purchaseType == PurchaseType.RubyPurchase && !price.hidden) {
                packs.Add(kind);
            }
        }
        return packs.ToArray();
    }

    public void Purchase(PurchaseKind kind) {
        // The value is read before the store call, so the amount credited is the one in the table
        // when the purchase started.
        int rubies = Payments.GetItemValue(kind);
        Store.Purchase(kind.ToString(), paid => {
            Debug.Log("Purchase " + kind + (paid ? ": paid, " + rubies + " rubies credited" : ": not paid"));
            if (paid) {
                Wealth.AddLocally(WealthType.RUBIES, rubies, TransactionType.RubyPurchase);
            }
        });
    }
}
