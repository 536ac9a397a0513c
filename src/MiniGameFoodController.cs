/*
 * Shows one food mesh at a time on a food item. Setting FoodType hides the previous mesh and
 * activates the one mapped to the new type, while OffMesh hides the current mesh without choosing
 * another.
 */
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using DG.Tweening;

public class MiniGameFoodController : MonoBehaviour
{
    public List<GameObject> foodMesh = new List<GameObject>();
    MiniGameFoodType foodType;
    public MiniGameFoodType FoodType
    {
        get { return foodType; }
        set { foodType = value;
            if (currentMesh != null)
                currentMesh.SetActive(false);

            // The dictionary lookup throws for a type with no mesh, and foodDic is null before
            // Start, so FoodType must not be set earlier.
            currentMesh = foodDic[foodType];
            currentMesh.SetActive(true); 
        }
    }

    GameObject currentMesh = null;
    Dictionary<MiniGameFoodType, GameObject> foodDic = null;

    void Start()
    {
        // Types are tied to foodMesh by position, so the list needs at least five entries in
        // exactly this order.
        foodDic = new Dictionary<MiniGameFoodType, GameObject>()
        {
            { MiniGameFoodType.Kangkeawwan, foodMesh[0] },
            { MiniGameFoodType.Kangsom, foodMesh[1] },
            { MiniGameFoodType.Patpak, foodMesh[2] },
            { MiniGameFoodType.Tomyum, foodMesh[3] },
            { MiniGameFoodType.Motod, foodMesh[4] },
        };
    }

    public void OffMesh()
    {
        if (currentMesh != null)
            currentMesh.SetActive(false);

        currentMesh = null;
    }
}
