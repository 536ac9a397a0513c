/*
 * Turns a fitness score into stars by taking the first rule in this list that matches. The order
 * must run from highest to lowest, because a lower rule also matches every higher score.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameFitnessResultCalculator : MonoBehaviour
{
    private readonly List<IResultRule> resultRuleList = new List<IResultRule>
    {
        new MiniGameFitness3StarRule(),
        new MiniGameFitness2StarRule(),
        new MiniGameFitness1StarRule()
    };

    public int CalculateResult(int score)
    {
        // Example: a score of 10 fails the 3-star rule (10 < 18) and matches the 2-star rule, so
        // the result is 2; a negative score matches no rule and gives 0.
        var resultRule = resultRuleList.Find(rule => rule.IsMatchCondition(score));
        return resultRule.IsNotNull() ? resultRule.Star : 0;
    }
}
