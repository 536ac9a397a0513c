/// <summary>
/// Pairs an item with an amount and whether it belongs to the player. CreateTradeBeanFromID looks
/// the item up by id and marks the result as not the player's.
/// </summary>
public class ItemTradeBean {

    public ItemTradeBean (ItemBean itemBean, int amount = 1, bool isPlayerItem = true) {
        ItemBean = itemBean;
        Amount = amount;
        IsPlayerItem = isPlayerItem;
    }

    public ItemBean ItemBean { get; private set; }
    public int Amount { get; set; }
    public bool IsPlayerItem { get; set; }

    public static ItemTradeBean CreateTradeBeanFromID (int id, int amount = 1) {
        var itemBean = Main.ItemManager.ItemPod.GetItem<ItemBean>(id);
        return new ItemTradeBean(itemBean, amount, false);
    }
}
