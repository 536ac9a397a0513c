/*
 * Wraps a list of location conditions in one object, because JsonUtility cannot read or write a
 * top-level array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LocationConditionParserBeanPod {
    public List<LocationConditionParserBean> locationConditions;

    public static LocationConditionParserBeanPod CreateFromJson(string jsonString) {
        return JsonUtility.FromJson<LocationConditionParserBeanPod>(jsonString);
    }

    public string SaveToString() {
        return JsonUtility.ToJson(this);
    }
}
