/*
 * A serializable pairing of a flower color type with its display color and the sprite that the
 * customer's bubble shows for that color.
 */
using System;
using UnityEngine;

[Serializable]
public class MiniGameFlowerColorMapBean
{
    public MiniGameFlowerColorType colorType;
    public Color32 color32;
    public Sprite sprite;
}
