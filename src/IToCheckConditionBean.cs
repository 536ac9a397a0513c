using System;
using UnityEngine;

/// <summary>
/// Supplies the weather, season and time that ICondition implementations test against.
/// </summary>
public interface IToCheckConditionBean {
    Weather Weather { get; }
    Season Season { get; }
    DateTime Now { get; }
}
