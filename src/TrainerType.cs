/*
 * Enumerates two trainer sides, Left (0) and Right (1).
 */
using UnityEngine;

public enum TrainerType {
    Left,
    Right
}
