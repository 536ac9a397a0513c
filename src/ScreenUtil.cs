using UnityEngine;

/// <summary>
/// Screen measures for sizing touch thresholds.
/// </summary>
public static class ScreenUtil
{
    private const float BASE_DPI = 160f;

    /// <summary>
    /// Screen dpi relative to 160 dpi, e.g. 2 at 320 dpi; 1 when the device reports no dpi.
    /// </summary>
    public static float Dpi
    {
        get { return Screen.dpi > 0f ? Screen.dpi / BASE_DPI : 1f; }
    }
}
