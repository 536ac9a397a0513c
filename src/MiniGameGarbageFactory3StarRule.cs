using UnityEngine;

/// <summary>
/// 3 ถาด = 20
/// </summary>
public class MiniGameGarbageFactory3StarRule : IResultRule
{
    public int Star { get { return 3; } }

    /// <summary>
    /// Three stars from 20 upward.
    /// </summary>
    public bool IsMatchCondition(float value)
    {
        return value >= 20;
    }
}
