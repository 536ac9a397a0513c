/*
 * Interval kinds, Day through Night (0 to 5), reported by IActionClock.
 */
using UnityEngine;

public enum TimeIntervalType {
    Day,
    Hour,
    Quarter,
    Minute,
    Morning,
    Night
}
