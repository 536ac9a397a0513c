/// <summary>
/// Equipment item that reports the Prop slot through Type; all other behaviour comes from
/// EquipmentBean.
/// </summary>
public class EquipmentPropBean : EquipmentBean
{
    public EquipmentPropBean(int id, string name, PriceBean priceBean, string path)
            : base(id, name, priceBean, path)
    {
    }

    public override EquipmentType Type
    {
        get
        {
            return EquipmentType.Prop;
        }
    }

}
