/*
 * Describes an NPC routine's time window, map, position, weather and season; setters are private
 * and nothing here assigns them.
 */
using System;
using UnityEngine;

public class NpcRoutineCondition
{
    public TimeSpan StartTime { get; private set; }
    public TimeSpan EndTime { get; private set; }
    public string LocationMap { get; private set; }
    public Vector3 Position { get; private set; }
    public Weather Weather { get; private set; }
    public Season Season { get; private set; }
}
