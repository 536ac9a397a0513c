/*
 * Exactly one of the two groups is shown: dayGroup when the time of day falls in
 * MirynConstants.RANGE_OF_DAY_NIGHT, and nightGroup otherwise.
 */
using System;
using UnityEngine;

public class EnvironmentController : MonoBehaviour
{
    public GameObject dayGroup;
    public GameObject nightGroup;
    public void Init(DateTime t)
    {
        var isDay = MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(t.TimeOfDay);
        dayGroup.SetActive(isDay);
        nightGroup.SetActive(!isDay);
    }
}
