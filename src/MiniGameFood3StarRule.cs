/*
 * Grants three stars for any score of twelve or more.
 */
using UnityEngine;

public class MiniGameFood3StarRule : IResultRule
{
    public int Star { get { return 3; } }
    public bool IsMatchCondition(float value)
    {
        return value >= 12;
    }
}
