/*
 * Drives the ruby shop (BuyScreenNew), the booster popup (BuySpellPopup) and SpellPopup on a
 * freshly started game, and reads the results from labels, activeSelf flags, wealth and GameLogic
 * counters. Store.answersPaid and VideoAds.ready decide whether payments and video ads succeed,
 * and TestGame.Start resets both to false. Clicks go through SendMessage("OnClick"), as they would
 * from the UI. The last test covers how purchase prices are read from and written to JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ShopListsThePacksFocusesThePopularReplaysTheFadeInAndAPackClickBuysAndCloses()
    {
        TestGame.Start();
        BuyScreenNew.ShowPopup();

        BuyScreenNew shop = TestGame.Popup<BuyScreenNew>();
        List<BuyScreenButton> buttons = shop.buyRubyButtonList;
        Assert.Same(shop, GuiBase.paymentWindow);
        Assert.True(shop.gameObject.activeSelf);
        // The settings offer six ruby packs, and their value labels follow the configured order.
        Assert.Equal(new[] { "20", "50", "110", "250", "550", "1500" }, buttons.Select(b => b.valueLabel.text));
        Assert.Equal("3.99", buttons[2].priceLabel.text);
        // Only packs that have a bonus show one: the first pack's bonus label stays hidden.
        Assert.Equal("+36%", buttons[2].bonusLabel.text);
        Assert.False(buttons[0].bonusLabel.gameObject.activeSelf);
        // Exactly one pack, the 110-ruby one, is marked popular and shows its badge, and it
        // receives the initial focus.
        Assert.Equal(new[] { buttons[2] }, buttons.Where(b => b.isPopular && b.popularBadge.activeSelf));
        Assert.Same(buttons[2].gameObject, AutoFocusButton.focused);
        Assert.Equal(800, shop.MainPanel.height);
        Assert.All(buttons, b => Assert.Equal(0.95f, b.background.alpha));

        buttons[1].background.alpha = 0f;
        // The anim button replays the fade-in, which sets the alpha hidden above back to 0.95.
        shop.animButton.SendMessage("OnClick");
        Assert.Equal(0.95f, buttons[1].background.alpha);

        TestGame.Click(buttons[3]);
        Assert.False(shop.gameObject.activeSelf);
        // While payments don't succeed, clicking a pack closes the shop and leaves the starting 50
        // rubies unchanged.
        Assert.Equal(50, Wealth.Get(WealthType.RUBIES));

        Store.answersPaid = true;
        BuyScreenNew.ShowPopup();
        // Showing the shop again refills the same list with six buttons rather than adding six
        // more.
        Assert.Equal(6, buttons.Count);
        TestGame.Click(buttons[3]);
        // With payments succeeding, the 250 pack raises the balance from 50 to 300.
        Assert.Equal(300, Wealth.Get(WealthType.RUBIES));
    }

    [Fact]
    public void ShopHonoursAvailableIndexesAndTheHorizontalMaximum()
    {
        TestGame.Start();
        BuyScreenNew shop = TestGame.Popup<BuyScreenNew>();
        // In the test, indexes 2 and 4 pick the 50 and 250 packs, which are the second and fourth
        // in the full list. The popular 110 pack is not among them, so no badge appears.
        shop.availableIndexes.AddRange(new[] { 2, 4 });
        BuyScreenNew.ShowPopup();

        Assert.Equal(new[] { "50", "250" }, shop.buyRubyButtonList.Select(b => b.valueLabel.text));
        Assert.DoesNotContain(shop.buyRubyButtonList, b => b.isPopular);
        // The panel is 400 high for two vertical buttons, compared with 800 for six.
        Assert.Equal(400, shop.MainPanel.height);

        // The game is restarted so that the horizontal layout begins with a fresh popup.
        TestGame.Start();
        shop = TestGame.Popup<BuyScreenNew>();
        shop.horizontalButtons = true;
        shop.ButtonMaxCount = 4;
        BuyScreenNew.ShowPopup();

        Assert.Equal(4, shop.buyRubyButtonList.Count);
        // In the horizontal layout the button count is capped at ButtonMaxCount, and the test
        // expects a panel height of 0.
        Assert.Equal(0, shop.MainPanel.height);
    }

    [Fact]
    public void ShopShowsTheBalanceWhenRealMoneyIsDisabledAndAWarningWithoutAPaymentService()
    {
        TestGame.Start();
        BuyScreenNew shop = TestGame.Popup<BuyScreenNew>();
        SmallItemPopup small = TestGame.Popup<SmallItemPopup>();
        bool closed = false;
        The.partnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled = true;
        // When real-money purchases are disabled, the small popup opens instead of the shop and
        // shows the balance. Closing it runs the callback passed here.
        BuyScreenNew.ShowPopup(() => closed = true);

        Assert.False(shop.gameObject.activeSelf);
        Assert.True(small.gameObject.activeSelf);
        Assert.Equal("IconRuby", small.icon.spriteName);
        Assert.Equal("Complete missions to earn more rubies. You have 50 [ruby]", small.text.text);
        TestGame.Click(small.CloseButton);
        Assert.True(closed);

        The.partnerSetup.currentPartnerConfig.realMoneyPurchaseDisabled = false;
        // When there is no payment service, no buttons are built and the small popup shows a
        // warning icon instead.
        The.paymentService = null;
        BuyScreenNew.ShowPopup();

        Assert.False(shop.gameObject.activeSelf);
        Assert.Empty(shop.buyRubyButtonList);
        Assert.True(small.gameObject.activeSelf);
        Assert.Equal("IconWarning", small.icon.spriteName);
    }

    [Fact]
    public void BoosterPopupShowsTheBoosterAndBuysItWithRubiesOrAFastPurchaseWhenShort()
    {
        TestGame.Start();
        GameLogic logic = (GameLogic)The.gameLogicAbstract;
        BuySpellPopup.ShowPopup(SpellKind.AddMoves);

        BuySpellPopup popup = TestGame.Popup<BuySpellPopup>();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("extra move", popup.spellName.text);
        Assert.Equal("Adds moves to the current level.", popup.spellDescr.text);
        Assert.Equal("BoosterAddMoves", popup.spellIcon.spriteName);
        Assert.Equal("You get 5 extra moves", popup.spellCount.text);
        Assert.Equal("Buy", popup.priceButton.textLabel.text);
        Assert.Equal("30", popup.priceButton.priceLabel.text);
        Assert.Equal("Ruby", popup.priceButton.currencyIcon.spriteName);
        Assert.False(popup.videoAdButton.gameObject.activeSelf);
        Assert.Same(popup.priceButton.gameObject, AutoFocusButton.focused);

        // The booster costs 30, so the balance drops from 50 to 20. AddMoves gives 5 moves, one
        // buy is counted, and the popup closes.
        TestGame.Click(popup.priceButton);
        Assert.Equal(20, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(5, logic.moves);
        Assert.Equal(1, logic.spellBuys);
        Assert.False(popup.gameObject.activeSelf);

        Store.answersPaid = true;
        BuySpellPopup.ShowPopup(SpellKind.AddMoves);
        // Now 20 rubies are short of the 30 price. The fast purchase adds 50 rubies, which gives
        // 70, but the booster is not bought and the popup stays open.
        TestGame.Click(popup.priceButton);
        Assert.Equal(70, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(5, logic.moves);
        Assert.True(popup.gameObject.activeSelf);
    }

    [Fact]
    public void BoosterWithoutEnoughRubiesOpensTheShopWhenNoPackCoversItAndIsFreeInNewGame()
    {
        TestGame.Start();
        GameLogic logic = (GameLogic)The.gameLogicAbstract;
        // Spending 40 leaves 10 rubies. Removing packs 2 to 6 leaves the shop a single pack to
        // show.
        Wealth.Consume(WealthType.RUBIES, 40, TransactionType.ConvertRubies);
        foreach (PurchaseKind kind in new[] { PurchaseKind.RubyPack2, PurchaseKind.RubyPack3, PurchaseKind.RubyPack4, PurchaseKind.RubyPack5, PurchaseKind.RubyPack6 })
        {
            The.partnerSetup.currentPartnerConfig.prices.Remove(kind);
        }
        BuySpellPopup.ShowPopup(SpellKind.AddTime);
        BuySpellPopup popup = TestGame.Popup<BuySpellPopup>();

        // No remaining pack covers the price, so the shop opens while the booster popup stays open
        // and no time is granted.
        TestGame.Click(popup.priceButton);
        Assert.True(TestGame.Popup<BuyScreenNew>().gameObject.activeSelf);
        Assert.Single(TestGame.Popup<BuyScreenNew>().buyRubyButtonList);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(0, logic.time);

        The.gameKind = GameKind.NewGame;
        // In NewGame the booster is free: it adds 15 seconds, counts no buy, and leaves the 10
        // rubies untouched.
        TestGame.Click(popup.priceButton);
        Assert.Equal(15, logic.time);
        Assert.Equal(0, logic.spellBuys);
        Assert.Equal(10, Wealth.Get(WealthType.RUBIES));
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void VideoAdGivesTheBoosterOnLosingAndAStackableSpellIsUsedFromSpellPopup()
    {
        TestGame.Start();
        GameLogic logic = (GameLogic)The.gameLogicAbstract;
        BuySpellPopup popup = TestGame.Popup<BuySpellPopup>();
        BuySpellPopup.ShowPopup(SpellKind.AddTime, onLose: true);
        // The video button needs both a ready ad and onLose. Each condition is tried alone first.
        Assert.False(popup.videoAdButton.gameObject.activeSelf);

        VideoAds.ready = true;
        BuySpellPopup.ShowPopup(SpellKind.AddTime);
        Assert.False(popup.videoAdButton.gameObject.activeSelf);
        BuySpellPopup.ShowPopup(SpellKind.AddTime, onLose: true);
        Assert.True(popup.videoAdButton.gameObject.activeSelf);
        Assert.Equal("Watch a video for free time", popup.freeVideoLabel.text);

        TestGame.Click(popup.videoAdButton);
        Assert.Equal(15, logic.time);
        // Watching the video grants the booster without changing the 50 rubies.
        Assert.Equal(50, Wealth.Get(WealthType.RUBIES));
        Assert.False(popup.gameObject.activeSelf);

        // Joker is stackable, so its popup hands over to SpellPopup, and using it arms the booster
        // instead of buying it.
        BuySpellPopup.ShowPopup(SpellKind.Joker);
        SpellPopup spellPopup = TestGame.Popup<SpellPopup>();
        Assert.False(popup.gameObject.activeSelf);
        Assert.True(spellPopup.gameObject.activeSelf);
        Assert.Equal("BoosterJoker", spellPopup.spellIcon.spriteName);
        TestGame.Click(spellPopup.useButton);
        Assert.Equal(SpellKind.Joker, logic.armedBooster);
        Assert.False(spellPopup.gameObject.activeSelf);
        // Only AddMoves and AddTime are not stackable.
        Assert.Equal(new[] { SpellKind.AddMoves, SpellKind.AddTime }, Enum.GetValues<SpellKind>().Where(k => !k.Stackable()));
    }

    [Fact]
    public void BoosterPopupRestoresItsButtonGridAndReportsItsVersionFromItsButtons()
    {
        TestGame.Start();
        BuySpellPopup popup = TestGame.Popup<BuySpellPopup>();
        UITable grid = popup.ButtonGrid;
        // An intact popup registers without logging anything.
        Assert.Equal("", TestGame.ConsoleOutput(() => PrefabLibrary.Register(popup)));

        popup.ButtonGrid = null;
        // A null notice together with the restored grid shows that a missing ButtonGrid is found
        // again from its buttons. With priceButton also gone, the video button still leads back to
        // the grid.
        Assert.Null(popup.GetIntegrityCheckNotice());
        Assert.Same(grid, popup.ButtonGrid);

        popup.priceButton = null;
        popup.ButtonGrid = null;
        Assert.Null(popup.GetIntegrityCheckNotice());
        Assert.Same(grid, popup.ButtonGrid);
        // Each removed button lowers the version the popup reports to PrefabLibrary, from 10 to 5
        // and then to 0.
        Assert.Contains("version 5, needs 10", TestGame.ConsoleOutput(() => PrefabLibrary.Register(popup)));

        popup.videoAdButton = null;
        popup.ButtonGrid = null;
        // With both buttons gone, nothing leads to the grid, so the notice names the problem.
        Assert.Equal("No button grid component found - should be parent of buttons!", popup.GetIntegrityCheckNotice());
        Assert.Contains("version 0, needs 10", TestGame.ConsoleOutput(() => PrefabLibrary.Register(popup)));
    }

    [Fact]
    public void PricesRoundTripThroughJsonAndMissingKeysReadAsDefaults()
    {
        ItemPrice price = ItemPrice.ConstructWithDiscount(3.99f, 100, 10, 4.5f, 25, 7, true, true);
        PurchaseItemPricePair pair = new PurchaseItemPricePair { purchaseKind = PurchaseKind.RubyPack3, value = price };

        PurchaseItemPricePair back = PurchaseItemPricePair.Deserialize(pair.Serialize());
        Assert.Equal(pair.Serialize(), back.Serialize());
        Assert.Equal(PurchaseKind.RubyPack3, back.purchaseKind);
        Assert.Equal(3.99f, back.value.price);
        Assert.Equal(25, back.value.discount);
        Assert.True(back.value.hidden && back.value.givesNoAds);
        // The test expects GetValue to return 110 for this price.
        Assert.Equal(110, back.value.GetValue());

        PurchaseItemPricePair empty = PurchaseItemPricePair.Deserialize("{\"purchaseKind\":\"Unknown\"}");
        // An unknown purchaseKind reads as None, and a missing value stays null.
        Assert.Equal(PurchaseKind.None, empty.purchaseKind);
        Assert.Null(empty.value);
        ItemPrice defaults = ItemPrice.Deserialize("{\"purchaseType\":\"Unknown\"}");
        Assert.Equal(PurchaseType.RubyPurchase, defaults.purchaseType);
        // Only purchaseType is written here, because the other fields are at their defaults. Text
        // that is not JSON gives null.
        Assert.Equal("{\"purchaseType\":\"RubyPurchase\"}", defaults.Serialize());
        Assert.Null(ItemPrice.Deserialize("not json"));
    }
}
