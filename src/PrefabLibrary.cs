/*
 * Keeps one preloaded popup for each concrete type, keyed by GetType(). Register warns when the
 * popup's version is below its minimum but stores it anyway, replacing any earlier popup of that
 * type. GetPreloadedPopup returns null for a type that was never registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The preloaded popup views, one instance per popup type.
/// </summary>
public static class PrefabLibrary {
    public static Dictionary<Type, IngamePopup> popups = new Dictionary<Type, IngamePopup>();

    public static void Register(IngamePopup popup) {
        // The IngamePopup defaults are both 0, so the warning appears only when a subclass
        // overrides these.
        if (popup.GetVersion() < popup.GetMinVersion()) {
            Debug.LogWarning("Outdated popup view: " + popup.GetType().Name + " version " + popup.GetVersion() + ", needs " + popup.GetMinVersion());
        }
        popups[popup.GetType()] = popup;
    }

    public static bool PopupExists(Type type) {
        return popups.ContainsKey(type);
    }

    public static IngamePopup GetPreloadedPopup(Type type) {
        IngamePopup popup;
        popups.TryGetValue(type, out popup);
        return popup;
    }
}
