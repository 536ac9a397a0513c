/*
 * Describes where an NPC stands and which time, weather, season or quest conditions apply,
 * converted to and from JSON by JsonUtility.
 */
using System;
using UnityEngine;

/// <summary>
/// Phục vụ cho việc parser json ra object một cách dễ dàng hơn.
/// </summary>
[Serializable]
public class LocationConditionParserBean {
    public string location;
    /// <summary>
    /// For instances created with new, position starts at 999 on every axis, and weather, season
    /// and questState start at -1.
    /// </summary>
    public Vector3 position = new Vector3(999, 999, 999);
    public Vector3 rotation = Vector3.zero;
    public bool isTimeCondition;
    public string timeRange;
    public bool isWeatherCondition;
    public bool isSeasonCondition;
    public int weather = -1;
    public int season = -1;
    public bool isQuestCondition;
    public string questName;
    public int questState = -1;

    public static LocationConditionParserBean CreateFromJson(string jsonString) {
        return JsonUtility.FromJson<LocationConditionParserBean>(jsonString);
    }

    public string SaveToString() {
        return JsonUtility.ToJson(this);
    }
}
