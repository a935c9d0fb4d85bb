using UnityEngine;

public static class ScreenSizeListener
{
    /// <summary>
    /// True for screens wider than 16:10.
    /// </summary>
    public static bool IsWide()
    {
        return Screen.width / (float)Screen.height > 16f / 10f;
    }
}
