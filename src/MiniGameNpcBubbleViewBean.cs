/*
 * Carries the sprite and integer value for one bubble item; the sprite is fixed after construction
 * while the value stays writable.
 */
using UnityEngine;

public class MiniGameNpcBubbleViewBean
{
    public MiniGameNpcBubbleViewBean(Sprite sprite, int value)
    {
        Sprite = sprite;
        Value = value;
    }

    public Sprite Sprite { get; private set; }
    public int Value { get; set; }
}
