/// <summary>
/// A key item whose use behaviour is always a new ItemUseAndDestroy; its other values pass straight
/// to KeyItemBean.
/// </summary>
public class TemporaryKeyItem : KeyItemBean {
    public TemporaryKeyItem(int id, string name, PriceBean priceBean, string path) : base(
        id,
        name,
        new ItemUseAndDestroy(),
        priceBean,
        path) {
    }
}
