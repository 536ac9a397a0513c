/*
 * Serializable data pairing an NPC ID with a friend-point amount.
 */
using System;
using UnityEngine;

[Serializable]
public class BuyShopItemUnlockConditionParserBean {
    public int npcID;
    public int friendPoint;
}
