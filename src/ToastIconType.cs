/*
 * Enumerates seven toast icons; the first four match ItemType's names and values.
 */
using UnityEngine;

public enum ToastIconType {
    Key,
    Consumable,
    Seed,
    Equipment,
    Money,
    Column,
    FriendPoint
}
