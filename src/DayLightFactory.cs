/*
 * Picks the light component for a given time by testing each component against NormalDayLightRule
 * and then CrossDayLightRule.
 */
using System;
using System.Collections.Generic;

public static class DayLightFactory
{
    private static List<IDayRule> dayLightRules;
    static DayLightFactory()
    {
        dayLightRules = new List<IDayRule>
        {
            new NormalDayLightRule(),
            new CrossDayLightRule()
        };
    }
    public static DayLightColorComponet GetLightComponent(DateTime currentTime, List<DayLightColorComponet> dayLightComponents)
    {
        DayLightColorComponet dayLightComponent = null;
        dayLightComponents.ForEach(lightComponent => 
        {
            foreach(var rule in dayLightRules)
            {
                if(rule.IsHandle(lightComponent, currentTime))
                {
                    dayLightComponent = lightComponent;
                    // This break only ends the rule loop, and ForEach moves on to the next
                    // component. The last matching component therefore wins, and null is returned
                    // if none match. For example, with [6-18, 22-2] at 23:00, the second component
                    // is returned.
                    break;
                }
            }
        });

        return dayLightComponent;
    }
}
