/*
 * Catalogue of every ItemBean, sorted by ID and indexed by both name and ID. It is split once, at
 * construction, into per-type lists. The "player" lists are built on each access by keeping items
 * whose Lua count is above zero, so they always reflect the current counts. SetPlayerEquipment
 * builds the equipped set from the isEquip flags and falls back to the default set when nothing
 * owned is equipped. It must run before PlayerEquipped is assigned, because the setter first calls
 * SetIsEquip on the existing value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ItemPod
{
    private const string DEFAULT_EQUIPMENT_SET_KEY = "defaultEquipmentSet";
    PlayerEquippedBean playerEquipped;

    public ItemPod(List<ItemBean> itemBeanList)
    {
        // The list is sorted by ID here, so every derived list and every Find below works in ID
        // order.
        ItemBeanList = itemBeanList.OrderBy(x => x.ID).ToList();
        // ToDictionary throws if two items share a name or an ID, so both must be unique.
        ItemBeanDict = ItemBeanList.ToDictionary(itemBean => itemBean.Name);
        ItemBeanIdDict = ItemBeanList.ToDictionary(itemBean => itemBean.ID);
        SetAnotherList();
    }

    public List<ItemBean> ItemBeanList { get; private set; }
    public Dictionary<string, ItemBean> ItemBeanDict { get; private set; }
    public Dictionary<int, ItemBean> ItemBeanIdDict { get; private set; }

    public List<EquipmentBean> EquipmentBeanList { get; private set; }
    public List<EquipmentBean> EquipmentBodyBeanList { get; private set; }
    public List<EquipmentBean> EquipmentHairBeanList { get; private set; }
    public List<EquipmentBean> EquipmentPropBeanList { get; private set; }
    public List<ConsumableItemBean> ConsumableItemBeanList { get; private set; }
    public List<KeyItemBean> KeyItemBeanList { get; private set; }
    public List<SeedBean> SeedBeanList { get; private set; }
    public Dictionary<int, SeedBean> SeedBeanDict { get; private set; }

    public T GetItem<T>(int itemID) where T : ItemBean
    {
        T item = null;

        if (ItemBeanIdDict.ContainsKey(itemID))
        {
            // The result is null both for an unknown ID and for an item that is not of type T.
            item = ItemBeanIdDict[itemID] as T;
        }

        return item;
    }

    void SetAnotherList()
    {
        ConsumableItemBeanList = SeperateItemBeanListByType<ConsumableItemBean>(ItemBeanList);
        KeyItemBeanList = SeperateItemBeanListByType<KeyItemBean>(ItemBeanList);
        SeedBeanList = SeperateItemBeanListByType<SeedBean>(ItemBeanList);
        SeedBeanDict = SeedBeanList.ToDictionary(seedBean => seedBean.ID);

        EquipmentBeanList = SeperateItemBeanListByType<EquipmentBean>(ItemBeanList);
        // Face equipment appears only in EquipmentBeanList; there is no per-slot face list here.
        EquipmentHairBeanList = SeperateEquipmentListByType<EquipmentHairBean>(EquipmentBeanList);
        EquipmentBodyBeanList = SeperateEquipmentListByType<EquipmentBodyBean>(EquipmentBeanList);
        EquipmentPropBeanList = SeperateEquipmentListByType<EquipmentPropBean>(EquipmentBeanList);
    }

    List<T> SeperateItemBeanListByType<T>(List<ItemBean> itemList) where T : ItemBean
    {
        return itemList.FindAll(x => x.IsTypeof<T>()).Select(castItem => (T) castItem).ToList();
    }

    public static List<EquipmentBean> SeperateEquipmentListByType<T>(List<EquipmentBean> equipmentBeanList) where T : EquipmentBean
    {
        return equipmentBeanList.FindAll(x => x.IsTypeof<T>());
    }

    /// <summary>
    /// 玩家擁有的種子清單。
    /// </summary>
    public List<SeedBean> PlayerSeedBeanList { get { return SeedBeanList.FindAll(seedBean => seedBean.IsHave); } }

    /// <summary>
    /// 玩家當前配戴的裝備。
    /// </summary>
    public PlayerEquippedBean PlayerEquipped
    {
        get { return playerEquipped; }
        set
        {
            // Calls SetIsEquip(false) on the current set before calling SetIsEquip(true) on the
            // new one. This throws if playerEquipped has not been built yet.
            playerEquipped.SetIsEquip(false);
            playerEquipped = value;
            playerEquipped.SetIsEquip(true);
        }
    }

    public List<EquipmentBean> PlayerEquipmentList { get { return EquipmentBeanList.FindAll(equipment => equipment.IsHave); } }

    public List<EquipmentBean> PlayerEquipmentHairList { get { return EquipmentHairBeanList.FindAll(equipment => equipment.IsHave); } }

    public List<EquipmentBean> PlayerEquipmentBodyList { get { return EquipmentBodyBeanList.FindAll(equipment => equipment.IsHave); } }

    public List<EquipmentBean> PlayerEquipmentPropList { get { return EquipmentPropBeanList.FindAll(equipment => equipment.IsHave); } }

    public void SetPlayerEquipment()
    {
        // The default set is applied only when no owned equipment is flagged as equipped.
        bool hadEquip = PlayerEquipmentList.Any(equipment => equipment.IsEquip);
        
        if (!hadEquip)
        {
            SetDefaultEquip();
        }

        // Only owned items are searched. If several owned hair items are flagged, Find returns the
        // one with the lowest ID.
        EquipmentBean hair = PlayerEquipmentHairList.Find(x => x.IsEquip);
        EquipmentBean body = PlayerEquipmentBodyList.Find(x => x.IsEquip);
        EquipmentBean prop = PlayerEquipmentPropList.Find(x => x.IsEquip);
        // The fourth slot is always left null.
        playerEquipped = new PlayerEquippedBean(hair, body, prop, null);
    }

    void SetDefaultEquip()
    {
        string defaultEquipmentSetName = Main.LuaConstantVariableManager.DefaultEquipmentSet;

        // This is a substring match over all equipment, owned or not. For example, a set name
        // "Basic" flags both "BasicHair" and "BasicBody". An unowned flagged item is then skipped
        // by the owned-only Find calls in SetPlayerEquipment.
        EquipmentBeanList.FindAll(equipment => equipment.Name.Contains(defaultEquipmentSetName)).ToList().ForEach(equipment =>
                       {
                           equipment.IsEquip = true;
                       });
    }
}
