/*
 * Converts an exam score to stars by trying rules from 3 down to 1 and taking the first match.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameExam1StarRule : IResultRule
{
    public int Star => 1;

    public bool IsMatchCondition(float value) => value >= 0;
}

public class MiniGameExam2StarRule : IResultRule
{
    public int Star => 2;

    public bool IsMatchCondition(float value) => value >= 40;
}

public class MiniGameExam3StarRule : IResultRule
{
    public int Star => 3;

    public bool IsMatchCondition(float value) => value >= 60;
}
public class MiniGameExamResultCalculator : MonoBehaviour
{
    /// <summary>
    /// Highest threshold first, since Find stops at the first match: 70 gives 3, 45 gives 2, 5
    /// gives 1, and only negative scores give 0.
    /// </summary>
    private readonly List<IResultRule> resultRuleList = new List<IResultRule>
    {
        new MiniGameExam3StarRule(),
        new MiniGameExam2StarRule(),
        new MiniGameExam1StarRule()
    };

    public int CalculateResult(int score)
    {
        IResultRule matchedRule = resultRuleList.Find(rule => rule.IsMatchCondition(score));
        return matchedRule.IsNotNull() ? matchedRule.Star : 0;
    }
}
