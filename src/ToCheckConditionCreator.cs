using System;

/// <summary>
/// Builds the moments the NPC schedules are tested against, from the clock's time, today's
/// weather and the season.
/// </summary>
public static class ToCheckConditionCreator
{
    public static IToCheckConditionBean GetCurrentToCheckConditionBean()
    {
        var clockManager = Main.ClockManager;
        return new ToCheckConditionBean(clockManager.TodayWeather, clockManager.CurrentSeason, clockManager.CurrentTime);
    }

    /// <summary>
    /// The last second of the current hour, for example 13:59:59 at 13:01:30.
    /// </summary>
    public static IToCheckConditionBean GetEndHourToCheckConditionBean()
    {
        var clockManager = Main.ClockManager;
        DateTime now = clockManager.CurrentTime;
        DateTime endHour = new DateTime(now.Year, now.Month, now.Day, now.Hour, 59, 59);
        return new ToCheckConditionBean(clockManager.TodayWeather, clockManager.CurrentSeason, endHour);
    }
}
