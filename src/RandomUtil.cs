using UnityEngine;

/// <summary>
/// Chance rolls.
/// </summary>
public static class RandomUtil
{
    /// <summary>
    /// Percent is on a 0-100 scale: 100 is always true, 0 never.
    /// </summary>
    public static bool RandomPercent(float percent)
    {
        return Random.Range(0f, 100f) < percent;
    }
}
