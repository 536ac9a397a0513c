/*
 * Enumerates three toast kinds, Item, Money and Column, numbered 0 to 2.
 */
using UnityEngine;

public enum ToastType {
    Item,
    Money,
    Column
}
