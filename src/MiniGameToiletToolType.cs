/*
 * Enumerates two toilet-cleaning tools, LiquidCleaner (0) and ToiletBrush (1).
 */
using UnityEngine;

public enum MiniGameToiletToolType {
	LiquidCleaner,
	ToiletBrush
}
