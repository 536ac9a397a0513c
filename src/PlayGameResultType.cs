/*
 * Enumerates three game outcomes, Win, Lose and Draw, numbered 0 to 2.
 */
using UnityEngine;

public enum PlayGameResultType {
    Win,
    Lose,
    Draw
}
