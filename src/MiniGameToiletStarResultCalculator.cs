/*
 * Maps seconds left to a star count. Rules are tried in the order 3, 2, 1 and the first match
 * wins: 20 or more gives 3, 5 up to 20 gives 2, and under 5 gives 1.
 */
using System.Collections.Generic;

public class MiniGameToilet1StarRule : IResultRule
{
    public int Star => 1;

    public bool IsMatchCondition(float value) => value < 5;
}

public class MiniGameToilet2StarRule : IResultRule
{
    public int Star => 2;

    public bool IsMatchCondition(float value) => value < 20 && value >= 5;
}

public class MiniGameToilet3StarRule : IResultRule
{
    public int Star => 3;

    public bool IsMatchCondition(float value) => value >= 20;
}

public class MiniGameToiletStarResultCalculator
{
    private readonly List<IResultRule> resultRuleList = new List<IResultRule>()
    {
        new MiniGameToilet3StarRule(),
        new MiniGameToilet2StarRule(),
        new MiniGameToilet1StarRule(),
    };

    public int CalculateStar(float remainingTime)
    {
        IResultRule resultRule = resultRuleList.Find(rule => rule.IsMatchCondition(remainingTime));

        // Zero comes only when no rule matches, as with NaN, which fails every comparison.
        return resultRule.IsNotNull() ? resultRule.Star : 0;
    }
}
