/*
 * Enumerates four garbage materials, Metal, Plastic, Glass and Paper, numbered 0 to 3.
 */
using UnityEngine;

public enum GarbageType {
    Metal,
    Plastic,
    Glass,
    Paper
}
