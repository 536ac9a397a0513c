/*
 * Binds one plant field's saved data to its view and a plant state context. Init picks the
 * starting state from the data (no seed, harvestable or growing) and then redraws the view.
 * Harvest and Seed are delegated to whatever state the context currently holds.
 */
using UnityEngine;

public class PlantFieldController : MonoBehaviour
{
    public PlantFieldBean data;
    public PlantFieldView view;

    private PlantStateContext plantStateContext;

    public void Init(PlantFieldBean data)
    {
        this.data = data;
        plantStateContext = new PlantStateContext(this);

        IPlantState plantState;
        if (data.SeedID == 0)
        {
            plantState = new PlantStateNoSeed();
        }
        else
        {
            if (data.IsFullyGrowth())
            {
                plantState = new PlantStateHarvestable();
            }
            else
            {
                plantState = new PlantStateSeed();
            }
        }
        plantState.DoState(plantStateContext);
        UpdateView();
    }

    public void UpdateView()
    {
        view.Init(data);
    }

    public void Watering()
    {
        // Watering bypasses the state objects and writes the data and the ground view directly.
        data.PlantFieldState = PlantFieldState.Watering;
        view.SetGroundWet();
    }

    public void Harvest()
    {
        plantStateContext.GetState().Harvest();
    }

    public void Seed(SeedBean seed)
    {
        plantStateContext.GetState().Seed(seed);
    }
}
