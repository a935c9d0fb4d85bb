/*
 * Passes video ad calls on to VideoAds and names each placement by its enum name, such as
 * BeforeLose. IsReady can also log a warning when no ad is ready.
 */
using System;
using UnityEngine;

/// <summary>
/// Video ads by placement, over the ads service.
/// </summary>
public static class UnityAdManager {
    public static bool IsReady(VideoAdsPlace place, bool warnIfNotReady) {
        bool ready = VideoAds.IsReady(place.ToString());
        if (!ready && warnIfNotReady) {
            Debug.LogWarning("Video ad not ready: " + place);
        }
        return ready;
    }

    public static void ShowAdWhenReady(VideoAdsPlace place, Action<bool> onFinished) {
        VideoAds.Show(place.ToString(), onFinished);
    }
}

public enum VideoAdsPlace
{
    BeforeLose
}
