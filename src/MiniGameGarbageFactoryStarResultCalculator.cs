/*
 * Converts a correct-sort count to stars by trying the three-, two- and one-star rules in order.
 * Together the rules cover every integer, so 15 gives two stars and 0 gives one.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameGarbageFactoryStarResultCalculator : MonoInstance<MiniGameGarbageFactoryStarResultCalculator>
{
    private List<IResultRule> resultRuleList = new List<IResultRule> { new MiniGameGarbageFactory3StarRule(), new MiniGameGarbageFactory2StarRule(), new MiniGameGarbageFactory1StarRule() };

    public int CalculateStar(int correctScore)
    {
        var matchRule = resultRuleList.Find(rule => rule.IsMatchCondition(correctScore));

        return !matchRule.IsNotNull() ? 0 : matchRule.Star;
    }
}
