/*
 * Grants one star for any score of zero or more.
 */
using UnityEngine;

public class MiniGameFood1StarRule : IResultRule
{
    public int Star { get { return 1; } }
    public bool IsMatchCondition(float value)
    {
        return value >= 0;
    }
}
