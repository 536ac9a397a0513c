/*
 * Enumerates whether using an item keeps it (0) or destroys it (1).
 */
using UnityEngine;

public enum ItemUseableType {
    UseAndNotDestroy,
    UseAndDestroy
}
