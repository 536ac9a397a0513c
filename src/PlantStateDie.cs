/// <summary>
/// Removes the plant model without particles, then moves the field straight into the no-seed state.
/// </summary>
public class PlantStateDie : PlantStateBase
{
	public override void DoState(PlantStateContext context)
	{
		this.context = context;
		context.SetState(this);
		context.View.DestroyImmediately();
		new PlantStateNoSeed().DoState(context);
	}
}
