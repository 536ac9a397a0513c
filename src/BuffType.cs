/*
 * Enumerates nineteen buff kinds with implicit values from BusTravel (0) to Intend (18), so
 * inserting one shifts all later values.
 */
using UnityEngine;

public enum BuffType {
    BusTravel,
    UnlockExportShop,
    FriendPointGreetingMultiply,

    OverCharge,
    GhostBarrier,
    IncreaseMoveSpeed,
    IncreasePlantGrowRate,
    IncreaseMiniGameStar,
    FindNearItem,
    Discount,
    AutomaticWatering,
    IncreaseMaxGivePerDay,
    GameDueling,
    CloseBugParticle,
    ChangeDayNoDecreaseFp,
    CleanTrash,
    GrowPlant,
    SaveSea,
    Intend
}
