using System.Collections.Generic;
using Sirenix.Utilities;
using UnityEngine;

/// <summary>
/// ItemList is private and no member reads it.
/// </summary>
public class FurnitureNpc
{
    public FurnitureNpc(List<EquipmentBean> itemList)
    {
        ItemList = itemList;
    }

    private List<EquipmentBean> ItemList { get; set; }
}
