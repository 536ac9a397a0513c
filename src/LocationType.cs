/*
 * Enumerates two location kinds, Glyph (0) and Photo (1).
 */
using UnityEngine;

public enum LocationType {
    Glyph,
    Photo
}
