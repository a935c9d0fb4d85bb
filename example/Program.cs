using System;
using UnityEngine;

// Plays Unity's part: makes the scene's GameObject with ProjectConfig and GameStart (whose Awake and
// Start run as Unity runs them), then prints what is on the screen.
public static class ExampleProgram {
    public static void Main() {
        GameObject scene = new GameObject("Game");
        scene.AddComponent<ProjectConfig>();
        scene.AddComponent<GameStart>();

        foreach (IngamePopup popup in PrefabLibrary.popups.Values) {
            if (!popup.gameObject.activeSelf) {
                continue;
            }
            Console.WriteLine("== " + popup.GetType().Name + (AutoFocusButton.focused != null ? ", focus on " + AutoFocusButton.focused.name : ""));
            foreach (UIWidget widget in popup.GetComponentsInChildren<UIWidget>()) {
                UILabel label = widget as UILabel;
                UISprite sprite = widget as UISprite;
                if (label != null && !string.IsNullOrEmpty(label.text)) {
                    Console.WriteLine("  " + widget.name + ": " + label.text.Replace("\n", " "));
                }
                else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) {
                    Console.WriteLine("  " + widget.name + ": [" + sprite.spriteName + "]");
                }
            }
        }
    }
}
