/*
 * Base for furniture that holds a list of equipment, which only the constructor sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class FurnitureNpc
{
    public FurnitureNpc(List<EquipmentBean> itemList)
    {
        ItemList = itemList;
    }

    private List<EquipmentBean> ItemList { get; set; }
}
