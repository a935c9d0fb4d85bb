/*
 * Writes booster events to the Unity log and does nothing else. One method logs a booster given at
 * a video-ad place; the other logs a booster bought, with its count and ruby price.
 */
using UnityEngine;

/// <summary>
/// Game-wide booster events, logged.
/// </summary>
public static class GlobalLogic {
    public static void OnBoosterGiven(VideoAdsPlace place, SpellKind spellKind, int count) {
        Debug.Log(string.Format("Booster given at {0}: {1} x{2}", place, spellKind, count));
    }

    public static void OnBoosterBought(SpellKind spellKind, int count, int price) {
        Debug.Log(string.Format("Booster bought: {0} x{1} for {2} rubies", spellKind, count, price));
    }
}
