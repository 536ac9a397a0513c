/// <summary>
/// Links a plant field controller to its current state and exposes the controller's data and view.
/// States register themselves here through SetState when their DoState runs.
/// </summary>
public class PlantStateContext
{
	public PlantStateContext(PlantFieldController plantFieldController)
	{
		this.PlantFieldController = plantFieldController;
	}

	public PlantFieldController PlantFieldController { private set; get; }
	public PlantFieldBean Data { get { return PlantFieldController.data; } }
	public PlantFieldView View { get { return PlantFieldController.view; } }

	private IPlantState plantState;
	public void SetState(IPlantState plantState)
	{
		this.plantState = plantState;
	}

	public IPlantState GetState()
	{
		return this.plantState;
	}
}
