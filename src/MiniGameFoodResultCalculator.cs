/*
 * Maps a food score to stars by testing the rules from three stars down and taking the first
 * match. For example, a score of 7 fails the 12 threshold and gets two stars, while a negative
 * score matches no rule and gets 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFoodResultCalculator : MonoBehaviour
{
    private readonly List<IResultRule> resultRuleList = new List<IResultRule> { new MiniGameFood3StarRule(), new MiniGameFood2StarRule(), new MiniGameFood1StarRule() };

    public int CalculateResult(int score)
    {
        var matchRule = resultRuleList.Find(rule => rule.IsMatchCondition(score));

        return !matchRule.IsNotNull() ? 0 : matchRule.Star;
    }
}
