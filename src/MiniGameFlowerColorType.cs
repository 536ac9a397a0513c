/*
 * Primary colours are single bits and mixes combine them, e.g. Orange = 1|4 = 5; White is 0.
 */
using UnityEngine;

[System.Flags]
public enum MiniGameFlowerColorType {
    White = 0x0,
    Red = 0x1,
    Blue = 0x2,
    Yellow = 0x4,
    Purple = Blue | Red,
    Orange = Red | Yellow,
    Green = Blue | Yellow
}
