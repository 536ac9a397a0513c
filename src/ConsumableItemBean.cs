/// <summary>
/// A consumable item whose use subtracts the used amount from its stored count.
/// </summary>
public class ConsumableItemBean : ItemBean
{
    public ConsumableItemBean(int id, string name, PriceBean priceBean, string path)
    : base(id, name, new ItemUseAndDestroy(), priceBean, path, ItemType.Consumable)
    {
    }
}
