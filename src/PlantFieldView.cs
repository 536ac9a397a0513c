/*
 * Displays one plant field. Init loads the plant prefab for the seed and growth level, and tints
 * the ground gray while the field is being watered. With no seed, the field mesh goes on the
 * plant-field layer; with a seed it goes on the default layer, and destroying the plant moves it
 * back.
 */
using UnityEngine;

public class PlantFieldView : MonoBehaviour
{
    private const string FOLDER_PATH_FORMAT = "Prefabs/Plant/{0}/{1}_lv{2}";

    [SerializeField] private GameObject fieldMesh;

    public Renderer groundMesh;
    public ParticleSystem destroyParticle;

    private GameObject plantModel;

    public void Init(PlantFieldBean data)
    {
        LoadPrefab(data);
        if (data.PlantFieldState == PlantFieldState.Watering)
        {
            SetGroundWet();
        }
    }

    private void LoadPrefab(PlantFieldBean data)
    {
        SeedBean seed = data.Seed;
        if (seed.IsNull())
        {
            ChangeLayerToPlantField();
            return;
        }

        ChangeLayerToDefault();
        // The first five characters of the seed path are dropped, so a path of seed_tomato at
        // level 2 gives Prefabs/Plant/tomato/tomato_lv2.
        string folderPath = seed.Path.Remove(0, 5);
        string fullPath = string.Format(FOLDER_PATH_FORMAT, folderPath, folderPath, data.PlantLv);
        GameObject prefab = Resources.Load<GameObject>(fullPath);
        plantModel = MonoSingleton<GameObjectUtil>.Instance.AddChild(this.gameObject, prefab);
    }

    public void SetGroundWet()
    {
        groundMesh.material.color = Color.gray;
    }

    public void HarvestPlant()
    {
        DestroyPlant();
    }

    public void DestroyPlant()
    {
        ChangeLayerToPlantField();
        Destroy(plantModel, 0.2f);

        destroyParticle.Play();
    }

    public void DestroyImmediately()
    {
        ChangeLayerToPlantField();
        Destroy(plantModel, 0.2f);
    }

    private void ChangeLayerToDefault()
    {
        fieldMesh.gameObject.layer = MirynConstants.LAYER_DEFAULT;
    }

    private void ChangeLayerToPlantField()
    {
        fieldMesh.gameObject.layer = MirynConstants.LAYER_PLANT_FIELD;
    }
}
