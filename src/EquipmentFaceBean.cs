/// <summary>
/// Equipment item that reports the Face slot through Type; all other behaviour comes from
/// EquipmentBean.
/// </summary>
public class EquipmentFaceBean : EquipmentBean
{
    public EquipmentFaceBean(int id, string name, PriceBean priceBean, string path)
        : base(id, name, priceBean, path)
    {
    }

    public override EquipmentType Type
    {
        get
        {
            return EquipmentType.Face;
        }
    }

}
