/// <summary>
/// Outdoor scene controller with no behaviour beyond the shared outdoor base class.
/// </summary>
public class EastSceneController : OutdoorSceneInstance<EastSceneController>
{
}
