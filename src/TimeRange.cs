using System;

/// <summary>
/// A span of the day from its start up to, not including, its end; it does not wrap past midnight.
/// </summary>
public class TimeRange
{
    private readonly TimeSpan start;
    private readonly TimeSpan end;

    public TimeRange(int startHour, int startMinute, int endHour, int endMinute)
        : this(new TimeSpan(startHour, startMinute, 0), new TimeSpan(endHour, endMinute, 0))
    {
    }

    public TimeRange(TimeSpan start, TimeSpan end)
    {
        this.start = start;
        this.end = end;
    }

    public bool IsIn(TimeSpan timeOfDay)
    {
        return timeOfDay >= start && timeOfDay < end;
    }
}
