/// <summary>
/// Base for key items; the subclasses choose whether use lowers the count.
/// </summary>
public abstract class KeyItemBean : ItemBean
{
    public KeyItemBean(int id, string name, IItemUseable itemUseable, PriceBean priceBean, string path)
        : base(id, name, itemUseable, priceBean, path, ItemType.Key)
    {
    }

}
