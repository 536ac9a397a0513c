/*
 * Grants two stars for scores strictly between 7 and 20, so 7 and 20 themselves fall to the other
 * rules.
 */
using UnityEngine;

/// <summary>
/// 2 ตะกร้า = 7 < score < 20
/// </summary>
public class MiniGameGarbageFactory2StarRule : IResultRule
{
    public int Star { get { return 2; } }

    public bool IsMatchCondition(float value)
    {
        return value > 7 && value < 20;
    }
}
