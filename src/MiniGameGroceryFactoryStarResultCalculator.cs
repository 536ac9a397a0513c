/*
 * Turns a score into a star count by checking three result rules in order and taking the first
 * rule whose condition holds.
 */
using System.Collections.Generic;

public class MiniGameGroceryFactoryStarResultCalculator : MonoInstance<MiniGameGroceryFactoryStarResultCalculator>
{
    readonly List<IResultRule> resultRuleList = new List<IResultRule>()
    {
        new MiniGameGroceryFactory1StarRule(),
        new MiniGameGroceryFactory2StarRule(),
        new MiniGameGroceryFactory3StarRule()
    };

    /// <summary>
    /// Rules are tried in list order, so if several match, the first listed one wins; a value
    /// matched by none gives 0 stars.
    /// </summary>
    public int CalculateStar(int value)
    {
        var matchedRule = resultRuleList.Find(rule => rule.IsMatchCondition(value));
        return matchedRule.IsNotNull() ? matchedRule.Star : 0;
    }
}
