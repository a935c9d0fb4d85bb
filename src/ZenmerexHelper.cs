using UnityEngine;

public static class ZenmerexHelper
{
    /// <summary>
    /// Warns when the selection screen opened without a loaded save.
    /// </summary>
    public static void Check()
    {
        if (Saves.current == null)
        {
            Debug.LogWarning("No save loaded");
        }
    }
}
