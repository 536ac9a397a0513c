/*
 * Declares a sort direction (ASC, DESC) and the value type to sort by.
 */
using UnityEngine;

public enum SortingOrderType {
    ASC,
    DESC
}

public enum SortingType {
    String,
    Int,
    Float,
    DateTime
}
