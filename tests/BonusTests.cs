/*
 * Checks the daily bonus, completed-game and confirm popups and the bonus setup. Each popup test
 * starts a fresh game with TestGame.Start, calls a static ShowPopup, gets the popup instance
 * through TestGame.Popup and inspects its labels, icons and button groups. Day bonuses are built
 * from the chained bonus's own reward list, so the expected texts rest on that list, whose order
 * the last test pins down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BonusTests
{
    /// <summary>
    /// Reads the reward list from a fresh BonusSetup's ChainedBonus, the same list the popup then
    /// gets in each BonusResponse.
    /// </summary>
    private static List<Reward> Rewards()
    {
        return ((ChainedBonus)new BonusSetup().GetBonus(BonusKind.ChainedBonus)).rewards;
    }

    /// <summary>
    /// The reward is picked by day modulo the list length: with the 7 rewards, day 8 gives index 1
    /// (a Joker), day 3 gives index 3 (20 rubies) and day 0 gives index 0 (a Shuffle).
    /// </summary>
    private static BonusResponse DayBonus(int day)
    {
        List<Reward> rewards = Rewards();
        return new BonusResponse(rewards[day % rewards.Count], day, rewards);
    }

    [Fact]
    public void DailyBonusPopupShowsTheWrappedDayItsRewardAndEachDayWithCloseButtons()
    {
        TestGame.Start();
        // Day 8 wraps to index 1, so the header says Day 2, and in the strip of seven days index 0
        // is past, index 1 is today and the rest are future.
        BonusResponse bonus = DayBonus(8);

        DailyBonusPopup.ShowPopup(bonus);

        DailyBonusPopup popup = TestGame.Popup<DailyBonusPopup>();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("Day 2: here is your daily bonus!", popup.HeaderLabel.text);
        Assert.Equal("1 Joker", popup.RewardLabel.text);
        // Only the icon slot of the reward's type is shown; a Joker is a spell, so the rubies slot
        // stays hidden.
        Assert.False(popup.icons[(int)RewardType.RUBIES].gameObject.activeSelf);
        Assert.True(popup.icons[(int)RewardType.SPELL].gameObject.activeSelf);
        Assert.Equal("BoosterJoker", popup.icons[(int)RewardType.SPELL].icon.spriteName);
        Assert.Equal("Day 4", popup.Days[3].dayLabel.text);
        Assert.Equal("20 rubies", popup.Days[3].rewardLabel.text);
        Assert.Equal("Ruby", popup.Days[3].icon.spriteName);
        Assert.Equal("BoosterMega", popup.Days[2].icon.spriteName);
        Assert.Equal(new[] { "DayPast", "DayToday", "DayFuture", "DayFuture", "DayFuture", "DayFuture", "DayFuture" },
            popup.Days.ConvertAll(day => day.background.spriteName));
        // SocialNetwork.loggedIn is false here, so the close buttons show and the share buttons do
        // not.
        Assert.True(popup.CloseButtons.activeSelf);
        Assert.False(popup.ShareButtons.activeSelf);
    }

    [Fact]
    public void DailyBonusPopupWhenLoggedInSharesOnTheShareClickOrAtOnceWithAutoShare()
    {
        TestGame.Start();
        // Logged in, the popup shows the share group instead of the close group; day 3's reward is
        // rubies, so the rubies icon shows.
        SocialNetwork.loggedIn = true;
        bool closed = false;
        DailyBonusPopup.ShowPopup(DayBonus(3), () => closed = true);
        DailyBonusPopup popup = TestGame.Popup<DailyBonusPopup>();
        Assert.True(popup.ShareButtons.activeSelf);
        Assert.False(popup.CloseButtons.activeSelf);
        Assert.True(popup.icons[(int)RewardType.RUBIES].gameObject.activeSelf);

        string shared = TestGame.ConsoleOutput(() => TestGame.Click(popup.shareButtons.shareButton));

        Assert.True(closed);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Contains("SocialNetwork: would post: I got 20 rubies as my daily bonus!", shared);

        // With AutoShare set to 1, ShowPopup posts straight away, without a click.
        PlayerPrefs.SetInt("AutoShare", 1);
        string autoShared = TestGame.ConsoleOutput(() => DailyBonusPopup.ShowPopup(DayBonus(0)));

        Assert.Contains("SocialNetwork: would post: I got 1 Shuffle as my daily bonus!", autoShared);
        // The earlier reference is active again, so the same popup instance is reused for the
        // second show.
        Assert.True(popup.gameObject.activeSelf);
    }

    [Fact]
    public void DailyBonusPopupWithoutItsViewWarnsAndShowsNothing()
    {
        TestGame.Start();
        DailyBonusPopup popup = TestGame.Popup<DailyBonusPopup>();
        // With its view removed from PrefabLibrary.popups, ShowPopup cannot find the popup.
        PrefabLibrary.popups.Remove(typeof(DailyBonusPopup));

        string output = TestGame.ConsoleOutput(() => DailyBonusPopup.ShowPopup(DayBonus(1)));

        Assert.Contains("Warning: Popup not found: DailyBonusPopup", output);
        Assert.False(popup.gameObject.activeSelf);
        // The header was never written, so it keeps its null text.
        Assert.Null(popup.HeaderLabel.text);
    }

    [Fact]
    public void CompletedGamePopupFocusesMoreGamesOrWithoutItsViewShowsTheCompletionText()
    {
        TestGame.Start();

        CompletedGamePopup.ShowPopup();

        CompletedGamePopup popup = TestGame.Popup<CompletedGamePopup>();
        Assert.True(popup.gameObject.activeSelf);
        // AutoFocusButton.focused holds the GameObject of the more-games button after the popup
        // opens.
        Assert.Same(popup.moreGames.gameObject, AutoFocusButton.focused);

        // Without its own view, the completed-game popup falls back to a text-only ConfirmPopup
        // with no confirm button.
        PrefabLibrary.popups.Remove(typeof(CompletedGamePopup));
        CompletedGamePopup.ShowPopup();

        ConfirmPopup confirm = TestGame.Popup<ConfirmPopup>();
        Assert.True(confirm.gameObject.activeSelf);
        Assert.Equal("Congratulations!\n\nYou have completed every level. New levels are coming soon.", confirm.Header.text);
        Assert.False(confirm.ConfirmButton.gameObject.activeSelf);
    }

    [Fact]
    public void ConfirmPopupSecondButtonClosesThenActsAndTextOnlyHidesItAndCentresClose()
    {
        TestGame.Start();
        List<string> calls = new List<string>();
        ConfirmPopup.ShowPopup("5 extra moves added", () => calls.Add("closed"));
        ConfirmPopup popup = TestGame.Popup<ConfirmPopup>();
        Assert.Equal("5 extra moves added", popup.Header.text);
        Assert.False(popup.ConfirmButton.gameObject.activeSelf);
        // With only the close button shown it sits at x 0. With both buttons, at 484, it is moved
        // to x 150.
        Assert.Equal(0, popup.CloseButton.transform.localPosition.x);
        TestGame.Click(popup.CloseButton);
        Assert.False(popup.gameObject.activeSelf);

        ConfirmPopup.ShowPopup("Restart level 7?", "Restart", () => calls.Add("restart"), () => calls.Add("closed again"));

        Assert.True(popup.ConfirmButton.gameObject.activeSelf);
        Assert.Equal("Restart", popup.ConfirmLabel.text);
        Assert.Equal(150, popup.CloseButton.transform.localPosition.x);
        TestGame.Click(popup.ConfirmButton);
        Assert.False(popup.gameObject.activeSelf);
        // The first popup's close callback runs on its close click. Clicking confirm on the second
        // popup then runs its close callback before the confirm action.
        Assert.Equal(new[] { "closed", "closed again", "restart" }, calls);
    }

    [Fact]
    public void BonusSetupGivesEachKindsBonusWithItsRewardsAndThrowsForOtherKinds()
    {
        BonusSetup setup = new BonusSetup();

        // The VIP rubies kind gives 100 rubies, and the registration bonus gives 10 rubies.
        VipBonus vip = (VipBonus)setup.GetBonus(BonusKind.VipBonusRubies);
        ChainedBonus chained = (ChainedBonus)setup.GetBonus(BonusKind.ChainedBonus);
        OneTimeBonus registration = (OneTimeBonus)setup.GetBonus(BonusKind.RegistrationBonus);

        Assert.Equal(RewardType.RUBIES, vip.reward.rewardType);
        Assert.Equal(100, vip.reward.count);
        Assert.Equal(7, chained.count);
        // Days with SpellKind.None are rubies rewards: index 3 gives 20 and index 6 gives 50.
        Assert.Equal(new[] { SpellKind.Shuffle, SpellKind.Joker, SpellKind.Mega, SpellKind.None, SpellKind.Killer, SpellKind.Shuffle, SpellKind.None },
            chained.rewards.ConvertAll(reward => reward.spellKind));
        Assert.Equal(50, chained.rewards[6].count);
        Assert.Equal(RewardType.RUBIES, registration.reward.rewardType);
        Assert.Equal(10, registration.reward.count);
        // A kind with no bonus set up throws KeyNotFoundException instead of returning null.
        Assert.Throws<KeyNotFoundException>(() => setup.GetBonus((BonusKind)99));
    }
}
