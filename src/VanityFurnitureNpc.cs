/*
 * Furniture holder for vanity items that adds nothing to FurnitureNpc.
 */
using System.Collections.Generic;

public class VanityFurnitureNpc : FurnitureNpc
{
    public VanityFurnitureNpc(List<EquipmentBean> itemList) : base(itemList)
    {
    }
}
