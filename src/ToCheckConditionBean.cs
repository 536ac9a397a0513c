using System;

/// <summary>
/// A moment to test conditions against: the weather, the season and the time.
/// </summary>
public class ToCheckConditionBean : IToCheckConditionBean
{
    public ToCheckConditionBean(Weather weather, Season season, DateTime now)
    {
        Weather = weather;
        Season = season;
        Now = now;
    }

    public Weather Weather { get; private set; }
    public Season Season { get; private set; }
    public DateTime Now { get; private set; }
}
