/// <summary>
/// Base plant state holding its context; Seed and Harvest do nothing unless overridden.
/// </summary>
public abstract class PlantStateBase : IPlantState
{
	protected PlantStateContext context;
	public abstract void DoState(PlantStateContext context);

	public virtual void Seed(SeedBean seedBean) {}

	public virtual void Harvest() {}
}
