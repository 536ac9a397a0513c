/*
 * Scrolls a UI texture horizontally by wrapping its UV x offset into the range 0 to 1. For
 * example, at time 12.5 with speed 0.1 the offset is 0.25.
 */
using UnityEngine;

public class ScrollingUIUV : MonoBehaviour
{
    [SerializeField] private UITexture uiTexture;
    [SerializeField] private float scrollSpeed;

    private void FixedUpdate()
    {
        var offset = Mathf.Repeat(Time.time * scrollSpeed, 1);
        uiTexture.uvRect = new Rect(offset, 0f, 1, 1);
    }
}
