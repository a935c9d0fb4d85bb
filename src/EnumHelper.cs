/*
 * Extension helpers for enums, plus a shared race-to-monster-kind table that starts empty.
 */
using System.Collections.Generic;

public static class EnumHelper
{
    public static Dictionary<Race, MonsterKind> RaceMonsterKinds = new Dictionary<Race, MonsterKind>();

    public static bool Stackable(this SpellKind spellKind)
    {
        // Only AddMoves and AddTime are non-stackable; every other spell kind returns true.
        switch (spellKind)
        {
            case SpellKind.AddMoves:
            case SpellKind.AddTime:
                return false;
        }

        return true;
    }
}
