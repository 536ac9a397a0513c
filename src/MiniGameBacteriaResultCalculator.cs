/*
 * Maps a bacteria game score to stars by trying rules from highest to lowest and taking the first
 * match.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameBacteria1StarRule : IResultRule
{
    public int Star => 1;

    public bool IsMatchCondition(float value) => value >= 0;
}

public class MiniGameBacteria2StarRule : IResultRule
{
    public int Star => 2;

    public bool IsMatchCondition(float value) => value >= 40;
}

public class MiniGameBacteria3StarRule : IResultRule
{
    public int Star => 3;

    public bool IsMatchCondition(float value) => value >= 90;
}
public class MiniGameBacteriaResultCalculator : MonoBehaviour
{
    /// <summary>
    /// Order matters because Find returns the first match and any score of 0 or more satisfies the
    /// 1-star rule; for example 95 gives 3, 50 gives 2 and 10 gives 1.
    /// </summary>
    private readonly List<IResultRule> resultRuleList = new List<IResultRule>
    {
        new MiniGameBacteria3StarRule(),
        new MiniGameBacteria2StarRule(),
        new MiniGameBacteria1StarRule()
    };

    public int CalculateResult(int score)
    {
        IResultRule matchedRule = resultRuleList.Find(rule => rule.IsMatchCondition(score));
        // Only a negative score matches no rule and yields 0 stars.
        return matchedRule.IsNotNull() ? matchedRule.Star : 0;
    }
}
