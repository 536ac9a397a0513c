/*
 * Enumerates five aspect-ratio options, R18_5x9 (0) through R4x3 (4).
 */
using UnityEngine;

public enum RatioType {
    R18_5x9,
    R16x9,
    R16x10,
    R5x3,
    R4x3
}
