using UnityEngine;

/// <summary>
/// Plant state contract: act on a context, accept a seed, harvest.
/// </summary>
public interface IPlantState {
    void DoState(PlantStateContext context);
    void Seed(SeedBean seedBean);
    void Harvest();
}
