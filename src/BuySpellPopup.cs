/*
 * Offers a single booster (spell) for rubies, optionally with a rewarded video when a level is
 * about to be lost. ShowPopup uses this popup only for non-stackable spells with an existing
 * prefab and otherwise falls back to SpellPopup. It fills the labels through SetSpellKind, toggles
 * the video button, lays out the button table again and animates. Buy and ShowVideoAd both end in
 * OnBought, which reports the purchase or grant, closes the popup and, if castDialogAfterBuy was
 * requested, casts the booster right after closing. PriceButton and the older label fields are
 * each filled when present.
 */
using UnityEngine;

public class BuySpellPopup : IngamePopup {
    private const bool instantCast = true;

    public UILabel spellName;
    public UILabel spellDescr;

    public UISprite spellIcon;
    public UILabel spellCount;

    [Outdated("Use PriceButton")]
    public UILabel spellBuy;
    [Outdated("Use PriceButton")]
    public UILabel spellBuyLabelPrice;
    public PriceButton priceButton;
    public UIButton videoAdButton;

    public UITable ButtonGrid;
    private SpellKind spellKind;

    private bool castDialogAfterBuy;

    public UILabel freeVideoLabel;

    public static void ShowPopup(SpellKind spellKind, bool castDialogAfterBuy = true, System.Action onClose = null, bool onlyUse = false, bool showFinger = false, bool onLose = false) {
        if (PrefabLibrary.PopupExists(typeof(BuySpellPopup)) && !spellKind.Stackable()) {
            BuySpellPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(BuySpellPopup)) as BuySpellPopup;
            popup.SetSpellKind(spellKind);
            popup.onClose = onClose;
            popup.castDialogAfterBuy = castDialogAfterBuy;
            // The video button is toggled before RepositionButtons so the table lays out only the
            // buttons left active.
            popup.CheckVideoAdButton(onLose);
            popup.RepositionButtons();
            popup.StartAnimation();
        }
        else {
            SpellPopup.ShowPopup(spellKind, onClose, false, false, true, onlyUse, showFinger);
        }
    }

    //Autofix broken link - when moving from normal buttons to priceButton
    public string GetIntegrityCheckNotice() {
        // Returns null when the grid is set or can be recovered from a button's parent, otherwise
        // a message; if both buttons exist, the price button's parent is used because it is
        // checked last.
        if (ButtonGrid == null) {
            if (videoAdButton != null) {
                ButtonGrid = videoAdButton.transform.parent.GetComponent<UITable>();
            }
            if (priceButton != null) {
                ButtonGrid = priceButton.transform.parent.GetComponent<UITable>();
            }
            if (ButtonGrid != null) {
                NGUITools.SetDirty(this);
                Debug.Log("Autofixing button grid problem!");
                return null;
            }
            return "No button grid component found - should be parent of buttons!";
        }
        return null;
    }

    private void RepositionButtons() {
        if (ButtonGrid != null) {
            ButtonGrid.Reposition();
        }
    }

    private void CheckVideoAdButton(bool onLose) {
        if (videoAdButton == null) {
            return;
        }
        // The video button shows only when the popup was opened on a loss and an ad for that
        // placement is ready.
        if (!onLose || !UnityAdManager.IsReady(VideoAdsPlace.BeforeLose, false)) {
            NGUITools.SetActive(videoAdButton.gameObject, false);
        }
        else {
            NGUITools.SetActive(videoAdButton.gameObject, true);
        }
    }

    public void ShowVideoAd() {
        // A failed or skipped ad leaves the popup open; a success counts as a free booster with
        // price 0, reported through the video-ad path.
        UnityAdManager.ShowAdWhenReady(VideoAdsPlace.BeforeLose, success => {
            if (success) {
                OnBought(0, true, true);
            }
        });
    }

    protected internal override int GetMinVersion() {
        return 10;
    }

    /// <summary>
    /// Versions: 10 with a price button, 5 with only a video button, 0 with neither, while
    /// GetMinVersion requires 10.
    /// </summary>
    protected internal override int GetVersion() {
        if (priceButton != null) {
            return 10;
        }
        if (videoAdButton != null) {
            return 5;
        }
        return 0;
    }


    public void Buy() {
        int boosterPrice = The.rubySetup.GetBoosterPrice(spellKind);
        // Rubies are spent first. If that fails, the NewGame kind still grants the booster through
        // OnBought without the spell-buy callback, and other kinds start a fast purchase of the
        // pack chosen by rubySetup or open the ruby shop.
        if (Wealth.Consume(WealthType.RUBIES, boosterPrice, TransactionType.ConvertRubies)) {
            OnBought(boosterPrice, true);
        }
        else if (The.gameKind == GameKind.NewGame) {
            OnBought(boosterPrice, false, false);
        }
        else {
            PurchaseKind purchaseKind;
            if (The.rubySetup.UseFastPurchase(spellKind, out purchaseKind)) {
                Payments.Purchase(purchaseKind);
            }
            else {
                BuyScreenNew.ShowPopup();
            }
        }

        // The booster button is refreshed in every branch, including when only a shop was opened.
        BoosterPanel.UpdateBoosterButton(spellKind);
    }

    private void OnBought(int boosterPrice = 0, bool onSpellBuy = true, bool forVideoAds = false) {
        if (onSpellBuy) {
            The.gameLogicAbstract.OnSpellBuy();
        }

        if (forVideoAds) {
            GlobalLogic.OnBoosterGiven(VideoAdsPlace.BeforeLose, spellKind,  The.rubySetup.GetBoosterCount(spellKind));
        }
        else {
            GlobalLogic.OnBoosterBought(spellKind, The.rubySetup.GetBoosterCount(spellKind), boosterPrice);
        }
       
        if (castDialogAfterBuy) {
            // The popup closes before the booster is cast.
            Close();
            The.gameLogicAbstract.CastBooster(spellKind);

        }
        else {
            Close();
        }
    }

    protected internal override bool AutofocusSetFromCode() {
        return true;
    }

    public void SetSpellKind(SpellKind newSpellKind) {
        spellKind = newSpellKind;

        // The icon sprite name is "Booster" plus the enum name, e.g. BoosterAddMoves.
        spellIcon.spriteName = "Booster" + spellKind;
        spellIcon.MakePixelPerfect();
        spellName.text = LanguageUtils.GetUnits(1, spellKind.ToString());

        spellDescr.Localize(spellKind + "Descr");

        int count = The.rubySetup.GetBoosterCount(spellKind);
        int boosterPrice = The.rubySetup.GetBoosterPrice(spellKind);

        if (priceButton != null) {
            priceButton.SetAction(Buy);
            priceButton.SetPrice(boosterPrice, RewardType.RUBIES);
            priceButton.SetText(string.Format(Localization.Get("BuySpellCountPriceSimple"), string.Empty));

            SetAutoFocusButton(priceButton.gameObject);
        }

        // Legacy labels: without a separate price label, the price goes into spellBuy's text; with
        // one, spellBuy gets the generic text and the price label gets the number.
        if (spellBuyLabelPrice == null) {
            if (spellBuy != null) {
                spellBuy.text = string.Format(Localization.Get("BuySpellPrice"), boosterPrice, "[ruby]");
            }
        }
        else {
            if (spellBuy != null) {
                spellBuy.text = string.Format(Localization.Get("BuySpellCountPriceSimple"), string.Empty);
            }
            spellBuyLabelPrice.text = boosterPrice.ToString();
        }

        spellCount.text = string.Format(Localization.Get("BuySpellCount"), count, LanguageUtils.GetUnits(count, spellKind.ToString()));

        // Only AddMoves and AddTime set this text; for other spells it keeps whatever it showed
        // before.
        if (freeVideoLabel != null) {
            if (spellKind == SpellKind.AddMoves) {
                freeVideoLabel.text = string.Format(Localization.Get("FreeMoves"), string.Empty);
            }
            if (spellKind == SpellKind.AddTime) {
                freeVideoLabel.text = string.Format(Localization.Get("FreeTime"), string.Empty);
            }
        }
    }
}
