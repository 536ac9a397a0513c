/// <summary>
/// Marks the field as seeded; it overrides neither Seed nor Harvest.
/// </summary>
public class PlantStateSeed : PlantStateBase
{
	public override void DoState(PlantStateContext context)
	{
		this.context = context;
		context.SetState(this);
	}
}
