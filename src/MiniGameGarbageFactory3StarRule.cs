using UnityEngine;

/// <summary>
/// 3 ถาด = 20
/// </summary>
public class MiniGameGarbageFactory3StarRule : IResultRule
{
    public int Star { get { return 3; } }

    /// <summary>
    /// Three stars only at exactly 20; any score above 20 matches no rule and yields zero stars.
    /// </summary>
    public bool IsMatchCondition(float value)
    {
        return value == 20;
    }
}
