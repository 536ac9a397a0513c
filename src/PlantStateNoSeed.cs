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
		// The seed is written and the view refreshed before the amount check. With zero seeds the
		// field keeps the new data but stays in NoSeed.
		data.SetNewSeed(seedBean);
		context.PlantFieldController.UpdateView();
		if (seedBean.Amount > 0)
		{
			// Uses one seed, then moves to Seed and refreshes that seed's count in the bag.
			seedBean.Use(1);
			new PlantStateSeed().DoState(context);
			MonoInstance<GreenHouseSceneController>.Instance.UpdateSeedBag(seedBean);
		}
	}
}
