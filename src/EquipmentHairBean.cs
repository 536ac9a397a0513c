/// <summary>
/// Equipment item that reports the Hair slot through Type; all other behaviour comes from
/// EquipmentBean.
/// </summary>
public class EquipmentHairBean : EquipmentBean
{
    public EquipmentHairBean(int id, string name, PriceBean priceBean, string path)
        : base(id, name, priceBean, path)
    {
    }

    public override EquipmentType Type
    {
        get
        {
            return EquipmentType.Hair;
        }
    }

}
