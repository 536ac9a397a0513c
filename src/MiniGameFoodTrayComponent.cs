/*
 * Holds the food type a tray offers, set per tray in the inspector.
 */
using UnityEngine;

public class MiniGameFoodTrayComponent : MonoBehaviour
{
    public MiniGameFoodType foodType;
}
