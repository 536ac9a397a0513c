/// <summary>
/// Equipment item that reports the Body slot through Type; all other behaviour comes from
/// EquipmentBean.
/// </summary>
public class EquipmentBodyBean : EquipmentBean
{
    public EquipmentBodyBean(int id, string name, PriceBean priceBean, string path)
        : base(id, name, priceBean, path)
    {
    }

    public override EquipmentType Type
    {
        get
        {
            return EquipmentType.Body;
        }
    }
}
