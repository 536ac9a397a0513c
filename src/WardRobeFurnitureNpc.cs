/*
 * Furniture holder for wardrobe items that adds nothing to FurnitureNpc.
 */
using System.Collections.Generic;

public class WardRobeFurnitureNpc : FurnitureNpc
{
    public WardRobeFurnitureNpc(List<EquipmentBean> itemList) : base(itemList)
    {
    }
}
