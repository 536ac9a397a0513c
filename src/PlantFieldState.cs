/*
 * Enumerates whether a plant field is NonWatering (0) or Watering (1).
 */
using UnityEngine;

public enum PlantFieldState {
    NonWatering,
    Watering
}
