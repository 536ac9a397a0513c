/// <summary>
/// Waits for a harvest. A harvest destroys the model with particles, grants the seed's reward,
/// clears the field data, refreshes the view and passes through the die state.
/// </summary>
public class PlantStateHarvestable : PlantStateBase
{
	public override void DoState(PlantStateContext context)
	{
		this.context = context;
		context.SetState(this);
	}

	public override void Harvest()
	{
		base.Harvest();
		context.View.HarvestPlant();
		PlantFieldBean data = context.Data;
		Main.GreenHouseManager.SetRewardToPlayer(data.Seed.RewardID);
		data.Clear();
		context.PlantFieldController.UpdateView();
		new PlantStateDie().DoState(context);
	}
}
