/*
 * Enumerates four food-game phases, Start, Order, Serve and Gameover, numbered 0 to 3.
 */
using UnityEngine;

public enum MiniGameFoodState {
    Start,
    Order,
    Serve,
    Gameover
}
