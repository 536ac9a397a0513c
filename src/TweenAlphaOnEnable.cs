/*
 * Each time the object is enabled, the widget fades from transparent to opaque over duration.
 */
using UnityEngine;

public class TweenAlphaOnEnable : MonoBehaviour
{
    [SerializeField] UIWidget widget;
    [SerializeField] float duration;
    void OnEnable()
    {
        widget.alpha = 0;
        TweenAlpha.Begin(gameObject, duration, 1, 0);
    }
}
