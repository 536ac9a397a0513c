/*
 * Enumerates five dish kinds, numbered 0 (Kangkeawwan) to 4 (Motod).
 */
using UnityEngine;

public enum MiniGameFoodType {
    Kangkeawwan,
    Kangsom,
    Patpak,
    Tomyum,
    Motod
}
