/*
 * Enumerates ten mini-game kinds, numbered 0 (Toilet) to 9 (GreenHouse).
 */
using UnityEngine;

public enum MiniGameType {
	Toilet,
	Garbage,
	Grocery,
    Fitness,
    ToiletTemple,
    FlowerShop,
    Food,
    Bacteria,
    Exam,
    GreenHouse
}
