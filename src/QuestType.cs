/*
 * Enumerates two quest kinds, regular Quest (0) and Daily (1).
 */
using UnityEngine;

public enum QuestType {
    Quest,
    Daily
}
