/// <summary>
/// Use strategy that subtracts the used amount from the item's count.
/// </summary>
public class ItemUseAndDestroy : IItemUseable
{
    public void Use(ItemBean itemBean, int amount)
    {
        itemBean.Amount -= amount;
    }
}
