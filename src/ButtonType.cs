/*
 * Enumerates five button roles, numbered 0 (None) to 4 (Default).
 */
using UnityEngine;

public enum ButtonType {
    None,
    Positive,
    Negative,
    Dismiss,
    Default
}
