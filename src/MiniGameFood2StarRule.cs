/*
 * Grants two stars for any score of five or more.
 */
using UnityEngine;

public class MiniGameFood2StarRule : IResultRule
{
    public int Star { get { return 2; } }
    public bool IsMatchCondition(float value)
    {
        return value >= 5;
    }
}
