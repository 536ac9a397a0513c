using System;

/// <summary>
/// An action the clock calls with the current and previous time at each change of its interval.
/// By default it is kept across scene changes and runs every time; a scene's own clock passes
/// isClearChangeScene true so the scene change removes it.
/// </summary>
public class ActionClockBean : IActionClock
{
    public ActionClockBean(Action<DateTime, DateTime> action, TimeIntervalType timeIntervalType, bool isClearChangeScene = false, bool isOnce = false)
    {
        Action = action;
        TimeIntervalType = timeIntervalType;
        IsClearChangeScene = isClearChangeScene;
        IsOnce = isOnce;
    }

    /// <summary>
    /// For an action that needs the bean itself; set Action before the clock is added.
    /// </summary>
    public ActionClockBean(TimeIntervalType timeIntervalType, bool isClearChangeScene = false, bool isOnce = false)
        : this(null, timeIntervalType, isClearChangeScene, isOnce)
    {
    }

    public Action<DateTime, DateTime> Action { get; set; }
    public TimeIntervalType TimeIntervalType { get; private set; }
    public bool IsClearChangeScene { get; private set; }
    public bool IsOnce { get; private set; }
}
