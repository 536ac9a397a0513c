/*
 * Enumerates two exam answer outcomes, Correct (0) and Wrong (1).
 */
using UnityEngine;

public enum ExamType {
    Correct,
    Wrong
}
