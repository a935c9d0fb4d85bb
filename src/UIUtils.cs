using UnityEngine;

public static class UIUtils
{
    /// <summary>
    /// Enables or disables every button under t, inactive ones included.
    /// </summary>
    public static void SetEnabled(Transform t, bool enabled)
    {
        foreach (UIButton button in t.GetComponentsInChildren<UIButton>(true))
        {
            button.isEnabled = enabled;
        }
    }

    public static void Localize(this UILabel label, string key)
    {
        label.text = Localization.Get(key);
    }
}
