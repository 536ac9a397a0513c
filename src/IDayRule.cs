using System;
using UnityEngine;

/// <summary>
/// Contract reporting whether a rule handles a DayLightColorComponet at a DateTime.
/// </summary>
public interface IDayRule {
    bool IsHandle(DayLightColorComponet dlComponent, DateTime t);
}
