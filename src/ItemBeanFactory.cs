/*
 * Builds a typed ItemBean from a Dialogue System Item. The item's fields are indexed by title, the
 * shared values (type, use type, prices, path) are parsed, and a switch on itemType picks the
 * subclass. Key items are split by useableType, seeds also read their harvest fields, and
 * equipment goes to a second switch on equipmentType. A missing field throws KeyNotFoundException,
 * non-numeric text throws FormatException, and an unhandled item or equipment type throws
 * Exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;

public static class ItemBeanFactory
{
    public static ItemBean Create(Item item)
    {
        // ToDictionary throws if two fields share a title.
        Dictionary<string, Field> fieldDict = item.fields.ToDictionary(field => field.title);
        ItemType itemType = GetItemType(fieldDict);
        // The use type, prices and path are parsed for every item, so those fields must exist even
        // on seeds and equipment.
        ItemUseableType itemUseableType = GetItemUseableType(fieldDict);
        PriceBean priceBean = GetPriceBean(fieldDict);
        string path = fieldDict["path"].value;

        switch (itemType)
        {
            case ItemType.Consumable:
                return new ConsumableItemBean(item.id, item.Name, priceBean, path);
            case ItemType.Key:
                // Only UseAndDestroy gives a TemporaryKeyItem. Any other value, including one
                // outside the enum, gives a PermanentKeyItem.
                if (itemUseableType == ItemUseableType.UseAndDestroy)
                {
                    return new TemporaryKeyItem(item.id, item.Name, priceBean, path);
                }
                else
                {
                    return new PermanentKeyItem(item.id, item.Name, priceBean, path);
                }
            case ItemType.Seed:
                // harvestDay and rewardID are required only for seed items.
                int harvestDay = int.Parse(fieldDict["harvestDay"].value);
                int rewardId = int.Parse(fieldDict["rewardID"].value);
                return new SeedBean(item.id, item.Name, priceBean, path, harvestDay, rewardId);
            case ItemType.Equipment:
                return GetEquipmentBean(item, fieldDict, priceBean, path);
            default:
                throw new Exception();
        }
    }

    static ItemBean GetEquipmentBean(Item item, Dictionary<string, Field> fieldDict, PriceBean priceBean, string path)
    {
        // The equipment slot is stored as a number and converted to EquipmentType before the
        // switch.
        int equipmentTypeInt = int.Parse(fieldDict["equipmentType"].value);
        var equipmentType = EnumUtil.ConvertToEnum<EquipmentType>(equipmentTypeInt);
        switch (equipmentType)
        {
            case EquipmentType.Hair:
                return new EquipmentHairBean(item.id, item.Name, priceBean, path);
            case EquipmentType.Face:
                return new EquipmentFaceBean(item.id, item.Name, priceBean, path);
            case EquipmentType.Body:
                return new EquipmentBodyBean(item.id, item.Name, priceBean, path);
            case EquipmentType.Prop:
                return new EquipmentPropBean(item.id, item.Name, priceBean, path);
            default:
                throw new Exception();
        }
    }

    static ItemType GetItemType(Dictionary<string, Field> fieldDict)
    {
        var itemType = int.Parse(fieldDict["itemType"].value);
        return EnumUtil.ConvertToEnum<ItemType>(itemType);
    }

    static ItemUseableType GetItemUseableType(Dictionary<string, Field> fieldDict)
    {
        // This is a plain cast, unlike GetItemType, so an out-of-range number is not rejected
        // here.
        return (ItemUseableType)int.Parse(fieldDict["useableType"].value);
    }

    static PriceBean GetPriceBean(Dictionary<string, Field> fieldDict)
    {
        int buyPrice = int.Parse(fieldDict["buyPrice"].value);
        int salePrice = int.Parse(fieldDict["salePrice"].value);
        return new PriceBean(buyPrice, salePrice);
    }

}
