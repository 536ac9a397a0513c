/*
 * Holds an ambient color for an hour range. CheckAvailable is inclusive at both ends, so fromHour
 * 6 and toHour 18 cover 06:00 through 18:59.
 */
using System;
using UnityEngine;

public class DayLightColorComponet : MonoBehaviour
{
    public Color ambientColor;
    public int fromHour;
    public int toHour;

    public bool CheckAvailable(DateTime currentTime)
    {
        return (currentTime.Hour >= fromHour) && (currentTime.Hour <= toHour);
    }
}
