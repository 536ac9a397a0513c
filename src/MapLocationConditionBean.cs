using UnityEngine;

/// <summary>
/// One entry of an NPC's schedule: a location, the condition under which the NPC is there, and the
/// time range text shown in the contact list.
/// </summary>
public class MapLocationConditionBean
{
    /// <summary>
    /// Location of the empty bean: no map.
    /// </summary>
    private const string NO_MAP_LOCATION = "-";

    public MapLocationConditionBean(MapLocationBean mapLocationBean, ICondition condition, string timeRange = "")
    {
        MapLocationBean = mapLocationBean;
        Condition = condition;
        TimeRange = timeRange;
    }

    public MapLocationBean MapLocationBean { get; private set; }

    /// <summary>
    /// Null only in the empty bean.
    /// </summary>
    public ICondition Condition { get; private set; }

    /// <summary>
    /// Display text, for example "08:00-17:00".
    /// </summary>
    public string TimeRange { get; private set; }

    /// <summary>
    /// The empty bean has no condition and never matches.
    /// </summary>
    public bool IsMatchCondition(IToCheckConditionBean toCheckConditionBean)
    {
        return Condition != null && Condition.IsMatchCondition(toCheckConditionBean);
    }

    /// <summary>
    /// Stands for "nowhere": location "-", which the town map reads as no map, at the origin, with
    /// no condition.
    /// </summary>
    public static MapLocationConditionBean GetEmptyMapLocationConditionBean()
    {
        var mapLocationBean = new MapLocationBean(NO_MAP_LOCATION, Vector3.zero, Quaternion.identity);
        return new MapLocationConditionBean(mapLocationBean, null);
    }
}
