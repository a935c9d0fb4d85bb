using System;

/// <summary>
/// A player's resources as Wealth uses them.
/// </summary>
public interface PlayerWealth
{
    int Get(WealthType resourceType);

    bool Consume(WealthType resourceType, int value, TransactionType type);

    void AddLocally(WealthType resourceType, int amount, TransactionType txType, DateTime when);
}
