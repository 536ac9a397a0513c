using System;
using UnityEngine;

/// <summary>
/// Contract for checking day or night at a time and toggling night ambient.
/// </summary>
public interface ISceneLight {
    void CheckDayNight(DateTime t);
    void SetNightAmbient(bool isActive);
}
