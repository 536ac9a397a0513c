/// <summary>
/// Use strategy that leaves the item's count unchanged.
/// </summary>
public class ItemUseAndNotDestroy: IItemUseable
{
    public void Use(ItemBean itemBean, int amount)
    {
    }
}
