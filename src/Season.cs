/*
 * Enumerates four seasons, starting with Winter (0), then Spring, Summer and Autumn.
 */
using UnityEngine;

public enum Season {
    Winter,
    Spring,
    Summer,
    Autumn
}
