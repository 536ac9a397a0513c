/*
 * Enumerates two genders, Male (0) and Female (1).
 */
using UnityEngine;

public enum GenderType {
	Male,
	Female
}
