/*
 * Numbers thirteen grocery items 1 to 13 explicitly, so no member is zero.
 */
using UnityEngine;

public enum GroceryItemType {
	Perfume = 1,
	Wine = 3,
	Tissue = 2,
	Water = 4,
	Egg = 5,
	Milk = 6,
	Cola = 7,
	Snack = 8,
	Noodle = 9,
	Shampoo = 10,
	Beer = 11,
	BoxLunch = 12,
	ToothPaste = 13
}
