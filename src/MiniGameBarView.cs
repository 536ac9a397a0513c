/*
 * Holds a bar value and pushes every assignment straight onto the serialized slider, so the slider
 * always follows the property.
 */
using UnityEngine;

public class MiniGameBarView : MonoBehaviour
{
    [SerializeField]
    UISlider slider;

    private float barValue;

    public float BarValue
    {
        get
        {
            return barValue;
        }
        set
        {
            barValue = value;
            slider.value = barValue;
        }
    }
}
