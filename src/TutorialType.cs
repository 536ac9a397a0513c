/*
 * Enumerates twenty-four tutorials with implicit values from WelcomeToFS21 (0) to Plant (23), so
 * inserting one shifts every later value.
 */
using UnityEngine;

public enum TutorialType {
    WelcomeToFS21,
    HowToChooseConversation,
    Emoticon,
    HowToMoveAndKeepItem,
    Goal,
    Contact,
    Tip,
    Todo,
    Relation,
    BusStop,
    MiniGameFitness,
    MiniGameToiletTemple,
    MiniGameFlowerShop,
    MiniGameToilet,
    MiniGameGreenHouse,
    MiniGameGarbageFactory,
    MiniGameGrocery,
    MiniGameFood,
    MiniGameBacteria,
    MiniGameExam,
    Cockroach,
    Trash,
    SaveSea,
    Plant
}
