/*
 * Enumerates four weather states, Clear, Cloud, Sunny and Rain, numbered 0 to 3.
 */
using UnityEngine;

public enum Weather {
    Clear,
    Cloud,
    Sunny,
    Rain
}
