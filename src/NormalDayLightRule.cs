/*
 * Inclusive hour match like CheckAvailable, so a range such as 22 to 2 never matches; IsAvalable
 * always returns true.
 */
using System;

public class NormalDayLightRule : IDayRule
{
    public bool IsAvalable()
    {
        return true;
    }

    public bool IsHandle(DayLightColorComponet dlComponent, DateTime t)
    {
        return t.Hour >= dlComponent.fromHour && t.Hour <= dlComponent.toHour;
    }
}
