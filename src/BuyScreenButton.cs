/*
 * Shows one ruby pack in the shop and reports clicks on it. Init reads the pack's value and price
 * through Payments, fills the labels, and shows a bonus percent and a popular badge when they
 * apply. SetPosition places the button in a centred column or grid. SetAction stores the callback
 * that OnClick calls with the pack's kind, and the owning popup supplies the popup and offer.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One ruby pack in the shop: its value, price and bonus against the cheapest ratio; a click buys it.
/// </summary>
public class BuyScreenButton : MonoBehaviour {
    /// <summary>
    /// Distance in local units between buttons in a single vertical column.
    /// </summary>
    const float ColumnStep = 100f;
    /// <summary>
    /// Column and row distances used for the grid when SetPosition gets horizontal true.
    /// </summary>
    const float GridColumnStep = 200f;
    const float GridRowStep = 100f;

    public UILabel valueLabel;
    public UILabel priceLabel;
    public UILabel bonusLabel;
    public UISprite background;
    public GameObject popularBadge;

    public bool isPopular;

    [HideInInspector]
    public BuyScreenNew popup;
    [HideInInspector]
    public OfferData offer;

    private PurchaseKind kind;
    private Action<PurchaseKind> action;

    public void SetPopup(BuyScreenNew popup) {
        this.popup = popup;
    }

    public void SetOffer(OfferData offer) {
        this.offer = offer;
    }

    public void SetTransparent() {
        background.alpha = 0f;
    }

    public void Init(PurchaseKind kind, int purchaseIndex, int index, float lowestRatio, int maxCount, int popularId, int additionalBadgeId, int additionalBonus2Id, bool horizontal) {
        this.kind = kind;
        int value = Payments.GetItemValue(kind);
        float price = Payments.GetItemPriceFloat(kind);
        valueLabel.text = value.ToString();
        // The invariant culture keeps a dot as the decimal separator on any device locale, so 4
        // becomes "4.00".
        priceLabel.text = price.ToString("0.00", CultureInfo.InvariantCulture);

        // Example: 500 for 4.0 against a lowest ratio of 100 gives +25%.
        int bonus = Mathf.RoundToInt(value / price / lowestRatio * 100f - 100f);
        bonusLabel.text = "+" + bonus + "%";
        // The bonus label is hidden at zero or below, so a pack exactly at the lowest ratio shows
        // no bonus.
        NGUITools.SetActiveSelf(bonusLabel.gameObject, bonus > 0);

        // PopupViews sets popularId to -1, which matches no index, so no badge shows until the
        // popup changes it.
        isPopular = index == popularId;
        NGUITools.SetActiveSelf(popularBadge, isPopular);
    }

    /// <summary>
    /// Centres the buttons around the parent's origin. For example, with horizontal true, maxCount
    /// 5 and countPerRow 3, rows is 2; index 0 goes to (-200, 50) and index 4 goes to (0, -50).
    /// </summary>
    public void SetPosition(int index, int maxCount, bool horizontal, int countPerRow) {
        if (horizontal) {
            // Clamping to at least 1 prevents a division by zero when countPerRow is 0 or
            // negative.
            int perRow = Mathf.Max(1, countPerRow);
            // Ceiling division, so 5 buttons at 3 per row need 2 rows.
            int rows = (maxCount + perRow - 1) / perRow;
            float x = (index % perRow - (perRow - 1) / 2f) * GridColumnStep;
            float y = ((rows - 1) / 2f - index / perRow) * GridRowStep;
            transform.localPosition = new Vector3(x, y, 0);
        }
        else {
            // For example, maxCount 3 puts index 0 at y 100, index 1 at 0 and index 2 at -100.
            transform.localPosition = new Vector3(0, ((maxCount - 1) / 2f - index) * ColumnStep, 0);
        }
    }

    public void SetAction(Action<PurchaseKind> action) {
        this.action = action;
    }

    /// <summary>
    /// Does nothing until SetAction has given a callback.
    /// </summary>
    public void OnClick() {
        if (action != null) {
            action(kind);
        }
    }
}
