/// <summary>
/// Holds one outfit as hair, body, prop and face items. The third constructor argument becomes
/// Prop, and Face can only be set at construction. SetIsEquip sets the equip flag on hair, body and
/// prop but not face, and it reads each of those three, so none of them may be null.
/// </summary>
public class PlayerEquippedBean
{
    public PlayerEquippedBean(EquipmentBean hair, EquipmentBean body,
        EquipmentBean accessary = null, EquipmentBean face = null)
    {
        Hair = hair;
        Face = face;
        Body = body;
        Prop = accessary;
    }

    public EquipmentBean Hair { get; set; }

    public EquipmentBean Face { get; private set; }

    public EquipmentBean Body { get; set; }

    public EquipmentBean Prop { get; set; }

    public void SetIsEquip(bool isEquip)
    {
        Hair.IsEquip = isEquip;
        Body.IsEquip = isEquip;
        Prop.IsEquip = isEquip;
    }
}
