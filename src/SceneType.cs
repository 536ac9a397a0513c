/*
 * Enumerates scenes; Splash, Login and CreateCharacter take -3 to -1, so PlayerBedRoom is 0 and
 * later scenes count up to MiniGameExam at 22.
 */
using UnityEngine;

public enum SceneType {
    Splash = -3,
    Login = -2,
    CreateCharacter = -1,
    PlayerBedRoom,
    PlayerLivingRoom,
    PlayerHouse,
    MiniGameToilet,
    MiniGameGreenHouse,
    ClockTower,
    MiniGameGarbageFactory,
    NorthWest,
    NorthEast,
    MiniGameGrocery,
    East,
    School,
    SouthEast,
    South,
    SouthWest,
    West,
    EndScene,
    MiniGameFitness,
    MiniGameToiletTemple,
    MiniGameFlowerShop,
    MiniGameFood,
    MiniGameBacteria,
    MiniGameExam
}
