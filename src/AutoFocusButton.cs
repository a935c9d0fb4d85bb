using UnityEngine;

/// <summary>
/// Keeps the button that has the keyboard/controller focus.
/// </summary>
public static class AutoFocusButton {
    public static GameObject focused;

    public static void Set(GameObject button) {
        focused = button;
    }
}
