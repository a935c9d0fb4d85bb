/*
 * Static helpers that sort item kinds by whether they carry a color and how many board cells they
 * cover, and that build the player-facing text for an item count.
 */
using UnityEngine;

class CandyHelper
{
    public static bool HasColor(ItemKind itemKind)
    {
        // True only for the nine listed kinds; any kind not named here counts as colorless.
        return itemKind == ItemKind.Normal || 
               itemKind == ItemKind.LineCandy || 
               itemKind == ItemKind.LineHorizontal || 
               itemKind == ItemKind.LineVertical || 
               itemKind == ItemKind.Fantik || 
               itemKind == ItemKind.Harvest || 
               itemKind == ItemKind.BonusTime || 
               itemKind == ItemKind.BonusTurn || 
               itemKind == ItemKind.BonusBooster;
    }

    public static void GetCandyDimensions(ItemKind itemKind, out int width, out int height)
    {
        // Cake is the only multi-cell kind and covers 2 by 2 cells; every other kind covers one
        // cell, so IsMultiCellCandy is true only for Cake.
        switch (itemKind)
        {
            case ItemKind.Cake:
                width = 2;
                height = 2;
                break;
            default:
                width = 1;
                height = 1;
                break;
        }
    }

    public static bool IsMultiCellCandy(ItemKind itemKind)
    {
        int width, height;
        GetCandyDimensions(itemKind, out width, out height);
        return width > 1 || height > 1;
    }

    public static string GetItemCountDescription(ItemCount item)
    {
        // Negative counts are clamped to zero, and a zero count yields null rather than text, so
        // callers must handle null.
        int count = Mathf.Max(0, item.Count);
        if (count == 0) return null;

        switch (item.ItemKind)
        {
            case ItemKind.None:
                    string noneCandy = "["+GameLogic.GetSprite(item.ItemKind, item.Color)+"]";
                // Text has the form count, bracketed sprite name, label; None uses a plain
                // localized label with no count-based plural form.
                return (count + " " + noneCandy + " " + Localization.Get("ItemKind" + item.ItemKind));
            case ItemKind.Normal:
            case ItemKind.LineCandy:
            case ItemKind.Fantik:
            case ItemKind.Harvest:
                    string coloredCandy = "["+GameLogic.GetSprite(item.ItemKind, item.Color)+"]";
                    // These four kinds take a label keyed by both kind and color, so a Normal
                    // item's key is "ItemKindNormal" followed by its color name, pluralized for
                    // the count.
                    return (count + " " + coloredCandy + " " + LanguageUtils.GetUnits(count, "ItemKind" + item.ItemKind + item.Color));
            default:
                string candy = "["+GameLogic.GetSprite(item.ItemKind, item.Color)+"]";
                return (count + " " + candy + " " + LanguageUtils.GetUnits(count, "ItemKind" + item.ItemKind));
        }
    }
}
