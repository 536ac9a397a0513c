/*
 * Enumerates three fitness states, Trainer, Player and Gameover, numbered 0 to 2.
 */
using UnityEngine;

public enum FitnessState {
    Trainer,
    Player,
    Gameover
}
