/*
 * Enumerates three moves, Rock (0), Paper (1) and Scissors (2).
 */
using UnityEngine;

public enum PlayGameAttackType {
    Rock,
    Paper,
    Scissors
}
