/*
 * Base class for wearable items. Using one never lowers its count. The equipped flag is kept as an
 * "isEquip" item field in Dialogue System Lua, looked up by item name.
 */
using PixelCrushers.DialogueSystem;

public abstract class EquipmentBean : ItemBean
{
    const string IS_EQUIP_KEY = "isEquip";
    public abstract EquipmentType Type { get; }
    protected EquipmentBean(int id, string name, PriceBean priceBean, string path) : base(id, name, new ItemUseAndNotDestroy(), priceBean, path, ItemType.Equipment)
    {
    }

    /// <summary>
    /// PixelCrushers 透過 item 欄位來紀錄是否已經被裝備。
    /// </summary>
    public bool IsEquip
    {
        get
        {
            // The flag is read fresh from Lua on every access, keyed by Name rather than ID.
            return DialogueLua.GetItemField(Name, IS_EQUIP_KEY).AsBool;
        }
        set
        {
            DialogueLua.SetItemField(Name, IS_EQUIP_KEY, value);
        }
    }


}
