/*
 * Enumerates two bacteria kinds, Green (0) and Red (1).
 */
using UnityEngine;

public enum BacteriaType {
    Green,
    Red
}
