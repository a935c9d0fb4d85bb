using System;
using System.Globalization;
using Boomlagoon.JSON;
using Xunit;

public class WealthTests
{
    /// <summary>
    /// Starts a clean game and casts the static playerWealth, which lets the tests reach
    /// ServerSynchronizedWealth members such as Fits, enchantsDict and LastHeartIncrease.
    /// </summary>
    private static ServerSynchronizedWealth StartedWealth()
    {
        TestGame.Start();
        return (ServerSynchronizedWealth)Wealth.playerWealth;
    }

    /// <summary>
    /// The window, from one second before to five after, allows for the time between computing the
    /// expected value and the wealth code reading the clock. A null actual value fails through
    /// .Value.
    /// </summary>
    private static void Near(DateTime expected, DateTime? actual)
    {
        Assert.InRange(actual.Value, expected.AddSeconds(-1), expected.AddSeconds(5));
    }

    [Fact]
    public void StartingWealthIsTakenOnlyWhenItFitsAndLivesStayBetweenZeroAndMaxLives()
    {
        ServerSynchronizedWealth wealth = StartedWealth();
        Assert.Equal(50, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(5, Wealth.Get(WealthType.LIVES));

        Assert.False(wealth.Fits(WealthType.RUBIES, 51));
        // A request for more than the balance fails and changes nothing. 50 fits exactly, 30
        // leaves 20, and adding 100 gives 120.
        Assert.False(Wealth.Consume(WealthType.RUBIES, 51, TransactionType.ConvertRubies));
        Assert.True(wealth.Fits(WealthType.RUBIES, 50));
        Assert.True(Wealth.Consume(WealthType.RUBIES, 30, TransactionType.ConvertRubies));
        Assert.Equal(20, Wealth.Get(WealthType.RUBIES));
        Wealth.AddLocally(WealthType.RUBIES, 100, TransactionType.RubyPurchase);
        Assert.Equal(120, Wealth.Get(WealthType.RUBIES));

        wealth.Set(WealthType.LIVES, 9);
        // Lives are held between 0 and 5. Setting 9 gives 5, 4 plus 3 gives 5, and 5 minus 10
        // gives 0.
        Assert.Equal(5, wealth.Get(WealthType.LIVES));
        wealth.Set(WealthType.LIVES, 4);
        Wealth.AddLocally(WealthType.LIVES, 3, TransactionType.ConvertRubies);
        Assert.Equal(5, Wealth.Get(WealthType.LIVES));
        Wealth.AddLocally(WealthType.LIVES, -10, TransactionType.ConvertRubies);
        Assert.Equal(0, Wealth.Get(WealthType.LIVES));
    }

    [Fact]
    public void EnchantsAreIndefiniteOrTimedARunningOneIsExtendedAndAnExpiredOneRestarts()
    {
        ServerSynchronizedWealth wealth = StartedWealth();
        wealth.GiveEnchant(WealthType.LIVES);
        Assert.True(wealth.HasEnchant(WealthType.LIVES));
        // An enchant given without a duration never expires, so its expiration is null.
        Assert.Null(wealth.GetEnchantExpiration(WealthType.LIVES));

        DateTime now = DateTime.Now;
        wealth.GiveEnchant(WealthType.RUBIES, TimeSpan.FromHours(2));
        wealth.GiveEnchant(WealthType.RUBIES, TimeSpan.FromHours(1));
        wealth.GiveEnchant(WealthType.RUBIES);
        // A running enchant is extended: 2 hours plus 1 hour ends 3 hours from now, and a later
        // grant without a duration does not change that end.
        Near(now.AddHours(3), wealth.GetEnchantExpiration(WealthType.RUBIES));

        wealth.enchantsDict[WealthType.RUBIES].expirationTime = now.AddMinutes(-1);
        Assert.False(wealth.HasEnchant(WealthType.RUBIES));
        // After an enchant has expired, a new duration starts from now rather than from the old
        // end.
        wealth.GiveEnchant(WealthType.RUBIES, TimeSpan.FromHours(1));
        Assert.True(wealth.HasEnchant(WealthType.RUBIES));
        Near(now.AddHours(1), wealth.GetEnchantExpiration(WealthType.RUBIES));

        wealth.RemoveEnchant(WealthType.RUBIES);
        Assert.False(wealth.HasEnchant(WealthType.RUBIES));
        Assert.Null(wealth.GetEnchantExpiration(WealthType.RUBIES));
    }

    [Fact]
    public void WealthReadsBackItsSaveWhoseResourcesAreInTheMemberKeyedPintForm()
    {
        ServerSynchronizedWealth wealth = StartedWealth();
        wealth.Set(WealthType.RUBIES, 3);
        wealth.Set(WealthType.LIVES, 3);
        wealth.GiveEnchant(WealthType.LIVES, TimeSpan.FromHours(1));
        wealth.LastHeartIncrease = new DateTime(2024, 5, 6, 7, 8, 9);

        JsonObject save = JsonObject.Parse(wealth.Serialize());
        JsonObject resources = save.GetObject("Resources");
        // Both amounts are 3, yet their stored strings differ, so resources are stored in a form
        // keyed by member and not as plain numbers.
        Assert.NotEqual(resources.GetString("LIVES"), resources.GetString("RUBIES"));
        // The heart timestamp is written under both spellings of its key.
        Assert.Equal(save.GetString("lastHeartIncrease"), save.GetString("LastHeartIncrease"));

        ServerSynchronizedWealth read = ServerSynchronizedWealth.Deserialize(save.ToString());
        Assert.Equal(3, read.Get(WealthType.RUBIES));
        Assert.Equal(3, read.Get(WealthType.LIVES));
        Near(wealth.GetEnchantExpiration(WealthType.LIVES).Value, read.GetEnchantExpiration(WealthType.LIVES));
        Assert.Equal(wealth.LastHeartIncrease, read.LastHeartIncrease);
    }

    [Fact]
    public void OlderSavesGivePlainNumbersUnknownNamesLegacyEnchantsAndEitherHeartTimestamp()
    {
        TestGame.Start();
        ServerSynchronizedWealth read = null;
        string log = TestGame.ConsoleOutput(() => read = ServerSynchronizedWealth.Deserialize(
            "{\"Resources\":{\"GOLD\":40,\"RUBIES\":7,\"LIVES\":2},\"enchants\":[\"LIVES\",\"GOLD\"],\"enchantsDict\":{\"BOOST\":{}},\"lastHeartIncrease\":\"2024-05-06 07:08:09\"}"));
        Assert.Contains("GOLD", log);
        Assert.Equal(7, read.Get(WealthType.RUBIES));
        Assert.Equal(2, read.Get(WealthType.LIVES));
        Assert.True(read.HasEnchant(WealthType.LIVES));
        Assert.False(read.HasEnchant(WealthType.RUBIES));
        Assert.Null(read.GetEnchantExpiration(WealthType.LIVES));
        // The legacy LIVES entry becomes an enchant without expiry, GOLD is dropped, and the
        // enchants list is empty after reading.
        Assert.Empty(read.enchants);
        Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), read.LastHeartIncrease);

        read = ServerSynchronizedWealth.Deserialize("{\"lastHeartIncrease\":\"2024-05-06 07:08:09\",\"LastHeartIncrease\":\"2025-01-02 03:04:05\"}");
        // When both timestamp keys are present, LastHeartIncrease wins over lastHeartIncrease.
        Assert.Equal(new DateTime(2025, 1, 2, 3, 4, 5), read.LastHeartIncrease);
    }

    [Fact]
    public void WealthEnchantReadsItsExpirationTimeAndIsIndefiniteWithoutAValidOne()
    {
        DateTime end = DateTime.Now.AddMinutes(30);
        Near(end, WealthEnchant.Deserialize(new WealthEnchant(TimeSpan.FromMinutes(30)).Serialize()).expirationTime);
        Assert.False(WealthEnchant.Deserialize("{}").CanExpire());
        // An enchant with no expirationTime, or with one that cannot be read, never expires.
        Assert.False(WealthEnchant.Deserialize("{\"expirationTime\":\"soon\"}").CanExpire());

        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        string save = new WealthEnchant(TimeSpan.FromMinutes(30)).Serialize();
        // A time written under en-US still reads back correctly under de-DE. The original culture
        // is then restored for the tests that follow.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Near(end, WealthEnchant.Deserialize(save).expirationTime);
        CultureInfo.CurrentCulture = culture;
    }
}
