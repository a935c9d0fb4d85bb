using System;

/// <summary>
/// The player's rubies and lives, over the player wealth set at start.
/// </summary>
public static class Wealth {
    public static PlayerWealth playerWealth;

    public static int Get(WealthType type) {
        return playerWealth.Get(type);
    }

    public static bool Consume(WealthType type, int value, TransactionType transactionType) {
        return playerWealth.Consume(type, value, transactionType);
    }

    public static void AddLocally(WealthType type, int amount, TransactionType transactionType) {
        playerWealth.AddLocally(type, amount, transactionType, DateTime.Now);
    }
}

public enum WealthType
{
    RUBIES,
    LIVES
}

public enum TransactionType
{
    ConvertRubies,
    RubyPurchase
}
