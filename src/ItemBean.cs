/*
 * Base item data. The ID, name, price, path and type are fixed once in the constructor. The owned
 * count lives as an "amount" item field in Dialogue System Lua, looked up by Name. Use hands the
 * item and amount to an IItemUseable strategy, which decides whether the count drops.
 */
using PixelCrushers.DialogueSystem;

public abstract class ItemBean
{
    const string AMOUNT_KEY = "amount";

    protected ItemBean(int id, string name, IItemUseable itemUseable, PriceBean priceBean, string path, ItemType itemType)
    {
        ID = id;
        Name = name;
        ItemUseable = itemUseable;
        this.PriceBean = priceBean;
        Path = path;
        ItemType = itemType;
    }

    public int ID { get; private set; }
    public string Name { get; private set; }
    public IItemUseable ItemUseable { get; private set; }
    public PriceBean PriceBean { get; private set; }
    public string Path { get; private set; }
    public ItemType ItemType { get; private set; }

    /// <summary>
    /// PixelCrushers 透過 item 欄位來紀錄擁有數量。
    /// </summary>
    public virtual int Amount
    {
        get
        {
            // The count is read fresh from Lua on each access, so items that share a Name share
            // one count.
            return DialogueLua.GetItemField(Name, AMOUNT_KEY).AsInt;
        }
        set
        {
            DialogueLua.SetItemField(Name, AMOUNT_KEY, value);
        }
    }

    /// <summary>
    /// 是否擁有此道具。
    /// </summary>
    public bool IsHave { get { return Amount > 0; } }

    /// <summary>
    /// Uses one unit by default. ItemUseAndDestroy subtracts the amount, while ItemUseAndNotDestroy
    /// leaves the count unchanged.
    /// </summary>
    public void Use(int amount = 1)
    {
        ItemUseable.Use(this, amount);
    }

}
