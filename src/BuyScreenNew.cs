/*
 * Shows the ruby-pack purchase window, or a short message with the player's current ruby count
 * when the partner config disables real-money purchases. ShowPopup stores the preloaded instance
 * in GuiBase.paymentWindow and starts its animation; ManualAwake checks that a payment service
 * exists and closes the window if not. ManualStart builds buttons for the available packs from a
 * hidden template, keeps them inactive and wires animButton. AfterStartAnimation, or a click on
 * animButton, then reactivates them with staggered slide and fade tweens. Each button is bound to
 * BuyRuby, which starts the purchase and closes the window when real-money purchases are enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuyScreenNew : IngamePopup {
    const float Delay = 0.1f;
    const float AnimTime = 0.3f;
    const UITweener.Method MoveMethod = UITweener.Method.EaseOut;

    public BuyScreenButton ButtonPrefab;
    public UISprite MainPanel;

    public int ButtonMaxCount = 20;

    public List<BuyScreenButton> buyRubyButtonList;

    public GameObject animButton;

    public bool horizontalButtons;
    public int horizontalButtonsCountPerRow;

    public Action onConvert;

    public static void ShowPopup(Action onClose = null) {

        if (The.partnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled) {
            SmallItemPopup.ShowPopup(Icons.Ruby, string.Format(Localization.Get("CompleteMissionsForGold"), 
                Wealth.Get(WealthType.RUBIES)) + " [ruby]", onClose);
        }
        else {
            // The instance is kept in the shared GuiBase.paymentWindow field, so a later call
            // replaces that reference.
            GuiBase.paymentWindow = PrefabLibrary.GetPreloadedPopup(typeof(BuyScreenNew)) as BuyScreenNew;
            GuiBase.paymentWindow.StartAnimation();
            GuiBase.paymentWindow.onClose = onClose;
        }
    }

    #region Preparation
    protected override void ManualAwake() {
        PreparePayments();
    }

    public void PreparePayments() {
        if (!Payments.PaymentServiceExists()) {
            Debug.LogError("Payment service is not initialized!");
            SmallItemPopup.ShowPopup(Icons.Warning, "Payment service is not initialized!", null);
            Close();
            return;
        }
    }

    public void PreparePaymentButtons() {
        // Buttons are built once per instance: while buyRubyButtonList holds entries this does
        // nothing, so repeated ManualStart calls reuse the existing buttons.
        if (buyRubyButtonList.Count == 0) {
            PurchaseKind[] purchasesEnum = The.paymentService.ListAvailableForSellRubiesPacks();

            int i = 0;
            // lowestRatio ends up as the smallest value-to-price ratio over all packs, e.g. packs
            // of 100 for 1.0 and 550 for 5.0 give 100 and 110, so 100; with no packs it stays
            // float.MaxValue.
            float lowestRatio = float.MaxValue;

            foreach (PurchaseKind purchaseKind in purchasesEnum) {
                lowestRatio = Math.Min(lowestRatio, Payments.GetItemValue(purchaseKind) / Payments.GetItemPriceFloat(purchaseKind));
            }

            // At most ButtonMaxCount buttons, and at most six in horizontal layout.
            int maxCount = Math.Min(ButtonMaxCount, purchasesEnum.Length);
            if (horizontalButtons) {
                maxCount = Math.Min(6, maxCount);
            }

            int purchaseIndex = 0;
            OfferData offer = SpecialSaleManager.ActiveOffer();
            // purchaseIndex is the 1-based position in the service list, while i counts the
            // buttons added so far.
            foreach (PurchaseKind purchaseKind in purchasesEnum) {
                purchaseIndex++;

                if (i < maxCount) {
                    // When availableIndexes is set, a pack is added only if its position equals
                    // the next expected entry, so entries must be ascending; e.g. [2, 4] adds
                    // packs 2 and 4, and skips 1, 3 and everything after 4 once i reaches the list
                    // count.
                    if (availableIndexes != null && availableIndexes.Count > 0 && (i >= availableIndexes.Count || availableIndexes[i] != purchaseIndex)) {
                        continue;
                    }
                    else {
                        AddButton(purchaseKind, i, maxCount, purchaseIndex, lowestRatio, offer);
                        i++;
                    }
                }
            }

            // The template stays in the hierarchy as the parent source for clones but is hidden.
            NGUITools.SetActiveSelf(ButtonPrefab.gameObject, false);

            if (horizontalButtons == false) {
                // Vertical panels grow by 100 units per button on a 200 base, e.g. three buttons
                // give 500.
                MainPanel.height = 200 + i * 100;
            }
        }
    }

    public List<int> availableIndexes;

    public int popularId;
    public int additionalBadgeId;
    public int additionalBonus2Id;

    private void AddButton(PurchaseKind currentItemType, int buttonIndex, int maxCount, int purchaseIndex, float lowestRatio, OfferData offer = null) {
        BuyScreenButton buyScreenButton = NGUITools.AddChild(
            ButtonPrefab.transform.parent.gameObject,
            ButtonPrefab.gameObject).GetComponent<BuyScreenButton>();

        buyRubyButtonList.Add(buyScreenButton);

        NGUITools.SetActiveSelf(buyScreenButton.gameObject, true);

        buyScreenButton.SetPopup(this);

        // The popular button is picked by base value 100 only when no index filter is set;
        // otherwise popularId keeps its inspector value. If several packs match, the last one
        // wins.
        if (availableIndexes == null || availableIndexes.Count == 0) {
            if (Payments.GetItemBaseValue(currentItemType) == 100) {
                popularId = buttonIndex;
            }
        }

        buyScreenButton.SetOffer(offer);
        buyScreenButton.SetTransparent();

        buyScreenButton.Init(currentItemType, purchaseIndex, buttonIndex, lowestRatio, maxCount, popularId, additionalBadgeId, additionalBonus2Id, horizontalButtons);
        buyScreenButton.SetPosition(buttonIndex, maxCount, horizontalButtons, horizontalButtonsCountPerRow);

        buyScreenButton.SetAction(BuyRuby);

        // The popular button becomes the auto-focus target.
        if (buyScreenButton.isPopular) {
            SetAutoFocusButton(buyScreenButton.gameObject);
        }
    }

    protected internal override bool AutofocusSetFromCode() {
        return true;
    }
    #endregion

    protected override void ManualStart() {
        PreparePaymentButtons();
        // Buttons are hidden so InitButtons can fade them in; InitButtons calls this method again,
        // which re-hides them and reassigns the listener before they are reactivated.
        foreach (BuyScreenButton b in buyRubyButtonList) {
            NGUITools.SetActiveSelf(b.gameObject, false);
        }

        if (Application.isPlaying || !Application.isEditor) {
            UIEventListener.Get(animButton).onClick = (GameObject a) => {
                InitButtons();
            };
        }
    }

    protected override void AfterStartAnimation() {
        InitButtons();
    }

    private void InitButtons() {
        ManualStart();
        if (Application.isPlaying || !Application.isEditor) {
            int i = 0;
            foreach (BuyScreenButton b in buyRubyButtonList) {
                NGUITools.SetActiveSelf(b.gameObject, true);

                if (!horizontalButtons) {
                    // The button buildout animation is turned off for horizontal layout
                    TweenPosition posTween = TweenPosition.Begin(b.gameObject, AnimTime, b.transform.localPosition);
                    posTween.from = new Vector3(0, 0, -10);
                    posTween.method = MoveMethod;
                    // Each button waits 0.1 s times its order, so the fourth (i = 3) starts at 0.3
                    // s, just as the first finishes its 0.3 s slide from (0, 0, -10) to its
                    // laid-out position.
                    posTween.delay = Delay * i;
                }

                // Alpha goes from 0 to 0.95 with the same stagger in both layouts.
                TweenAlpha alphaTween = TweenAlpha.Begin(b.gameObject, AnimTime, 0.95f);
                alphaTween.from = 0f;
                alphaTween.delay = Delay * i;
                i++;
            }
        }
    }

    /// <summary>
    /// Both branches start the purchase; the window closes only when real-money purchases are
    /// enabled.
    /// </summary>
    private void BuyRuby(PurchaseKind type) {
        if (The.partnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled) {
            Payments.Purchase(type);
        }
        else {
            Payments.Purchase(type);
            Close();
        }
    }
}
