/*
 * Describes a callback taking two DateTime values, plus its interval and flags.
 */
using System;
using UnityEngine;

public interface IActionClock {
    Action<DateTime, DateTime> Action { get; }
    TimeIntervalType TimeIntervalType { get; }
    bool IsClearChangeScene { get; }
    bool IsOnce { get; } 
}
