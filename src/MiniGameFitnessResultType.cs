/*
 * Enumerates three hit results in the order Good, Miss, Perfect, valued 0 to 2.
 */
using UnityEngine;

public enum MiniGameFitnessResultType {
    Good,
    Miss,
    Perfect
}
