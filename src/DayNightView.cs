/*
 * Moves the view only for hours 19 to 23, to z = hour * 10, so 20:00 gives z 200. Earlier hours
 * leave its position unchanged.
 */
using System;
using UnityEngine;

public class DayNightView : MonoBehaviour
{
    public float fromPosition;
    public float toPosition;
    public Color fromColor;
    public Color toColor;

    public void Init(DateTime t)
    {
        if (t.Hour > 18)
        {
            transform.position = new Vector3(0, 0, t.Hour * 10f);
        }
    }
}
