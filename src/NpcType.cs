/*
 * Enumerates three NPC kinds, Contact, Interactable and None, numbered 0 to 2.
 */
using UnityEngine;

public enum NpcType {
    Contact,
    Interactable,
    None
}
