/*
 * Grants one star for any score of seven or less, negative scores included.
 */
using UnityEngine;

/// <summary>
/// 1 กำมือ = -7
/// </summary>
public class MiniGameGarbageFactory1StarRule : IResultRule
{
    public int Star { get { return 1; } }

    public bool IsMatchCondition(float value)
    {
        return value <= 7;
    }
}
