/*
 * Enumerates whether an NPC is Unknow (0) or Know (1).
 */
using UnityEngine;

public enum NpcRelation {
    Unknow,
    Know
}
