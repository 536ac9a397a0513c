/*
 * Puts equipment on a character through a FittingController. An item whose Path is "none" removes
 * that slot. Any other Path names a prefab under Prefabs/Equipment, which is instantiated under
 * the fitting controller. Its child mesh named model_ plus the path is then handed to
 * FittingEquipment. UpdatePlayerCostume applies the ItemPod's saved set, and SetAllEquipment
 * applies any given set.
 */
using UnityEngine;

public class PlayerCostume : MonoBehaviour
{
    private const string EQUIPMENT_PREFAB_PATH = "Prefabs/Equipment/";
    private const string NONE_PATH = "none";
    private const string MODEL = "model_";

    public FittingController fittingController;
    public SkinnedMeshRenderer bodyModel;
    public SkinnedMeshRenderer hairModel;
    public SkinnedMeshRenderer headModel;

    public void UpdatePlayerCostume()
    {
        SetAllEquipment(Main.ItemManager.ItemPod.PlayerEquipped);
    }

    /// <summary>
    /// Applies body, then hair, then prop, skipping empty slots; Face is not applied here.
    /// </summary>
    public void SetAllEquipment(PlayerEquippedBean equipped)
    {
        if (equipped.Body.IsNotNull())
        {
            SetEquipment(equipped.Body);
        }

        if (equipped.Hair.IsNotNull())
        {
            SetEquipment(equipped.Hair);
        }

        if (equipped.Prop.IsNotNull())
        {
            SetEquipment(equipped.Prop);
        }
    }

    public void SetEquipment(EquipmentBean equipped)
    {
        if (equipped.Path == NONE_PATH)
        {
            fittingController.DeleteEquipment(equipped.Type);
        }
        else
        {
            // For Path "street", this loads Prefabs/Equipment/street and looks for a child named
            // model_street.
            SkinnedMeshRenderer skinnedMeshRenderer = GetEquipmentSkinnedMesh(equipped, MODEL + equipped.Path);
            fittingController.FittingEquipment(skinnedMeshRenderer, equipped.Type);
        }
    }

    private SkinnedMeshRenderer GetEquipmentSkinnedMesh(EquipmentBean equipped, string meshName)
    {
        // Each call instantiates a new copy of the prefab as a child of the fitting controller.
        var fittingObject = GetFittingObject(equipped.Path);

        return MonoSingleton<GameObjectUtil>.Instance.FindChildGameObject(fittingObject, meshName)
            .GetComponent<SkinnedMeshRenderer>();
    }

    private GameObject GetFittingObject(string equipmentPath)
    {
        string path = EQUIPMENT_PREFAB_PATH + equipmentPath;
        var resource = MonoSingleton<LoadResourceUtil>.Instance.LoadResource<GameObject>(path);

        GameObject fittingObject =
            MonoSingleton<GameObjectUtil>.Instance.AddChild(fittingController.gameObject, resource);
        return fittingObject;
    }
}
