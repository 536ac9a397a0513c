/*
 * Turns a score into stars by testing threshold rules from highest to lowest. 9 or more gives 3
 * stars, 4 or more gives 2, 1 or more gives 1, and anything else gives 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFlowerShop1StarRule : IResultRule
{
    public int Star => 1;

    public bool IsMatchCondition(float value)
    {
        return value >= 1f;
    }
}

public class MiniGameFlowerShop2StarRule : IResultRule
{
    public int Star => 2;

    public bool IsMatchCondition(float value)
    {
        return value >= 4f;
    }
}

public class MiniGameFlowerShop3StarRule : IResultRule
{
    public int Star => 3;

    public bool IsMatchCondition(float value)
    {
        return value >= 9f;
    }
}

public class MiniGameFlowerShopResultCalculator : MonoBehaviour
{
    /// <summary>
    /// Order matters because Find returns the first match. With the 1-star rule first, a score of 9
    /// would get only 1 star.
    /// </summary>
    readonly List<IResultRule> resultRuleList = new List<IResultRule>() {
        new MiniGameFlowerShop3StarRule(),
        new MiniGameFlowerShop2StarRule(),
        new MiniGameFlowerShop1StarRule()
    };
    public int CalculateResult(int score)
    {
        var rule = resultRuleList.Find(x => x.IsMatchCondition(score));
        return rule.IsNotNull() ? rule.Star : 0;
    }
}
