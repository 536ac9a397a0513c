/// <summary>
/// An empty field, the only state here that accepts a seed.
/// </summary>
public class PlantStateNoSeed : PlantStateBase
{
	public override void DoState(PlantStateContext context)
	{
		this.context = context;
		context.SetState(this);
	}

	public override void Seed(SeedBean seedBean)
	{
		base.Seed(seedBean);
		PlantFieldBean data = context.Data;
		// With zero seeds nothing is written and the field stays in NoSeed.
		if (seedBean.Amount > 0)
		{
			data.SetNewSeed(seedBean);
			context.PlantFieldController.UpdateView();
			// Uses one seed, then moves to Seed and refreshes that seed's count in the bag.
			seedBean.Use(1);
			new PlantStateSeed().DoState(context);
			MonoInstance<GreenHouseSceneController>.Instance.UpdateSeedBag(seedBean);
		}
	}
}
