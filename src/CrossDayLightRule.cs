/*
 * Matches a light component that spans midnight, such as fromHour 22 and toHour 2 at 01:00, when
 * the hour is 22 to 23 or 0 to 2.
 */
using System;

public class CrossDayLightRule : IDayRule
{
    public bool IsHandle(DayLightColorComponet dlComponent, DateTime t)
    {
        var isTimeOver = (t.Hour >= 22 && t.Hour <= 23) || (t.Hour >= 0 && t.Hour <= 2);
        return isTimeOver && (dlComponent.fromHour >= 22 && dlComponent.toHour <= 2);
    }
}
