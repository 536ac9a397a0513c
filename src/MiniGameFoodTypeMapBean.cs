/*
 * Pairs each food type with a sprite in the inspector and builds a lookup keyed by food type in
 * Start. The dictionary is null before Start, and ToDictionary throws if a food type is listed
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class MiniGameFoodTypeMapBean
{
    public MiniGameFoodType foodType;
    public Sprite sprite;

}
public class MiniGameFoodTypeMapBeanPodComponent : MonoBehaviour
{
    [SerializeField]
    private List<MiniGameFoodTypeMapBean> foodTypeMapBeanList;

    public Dictionary<MiniGameFoodType,MiniGameFoodTypeMapBean> foodTypeMapBeanDict { get; private set; }

    private void Start()
    {
        foodTypeMapBeanDict = foodTypeMapBeanList.ToDictionary(mapBean => mapBean.foodType);
    }
}
