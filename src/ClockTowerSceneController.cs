/// <summary>
/// Outdoor scene controller that uses the inherited outdoor behaviour without additions.
/// </summary>
public class ClockTowerSceneController : OutdoorSceneInstance<ClockTowerSceneController>
{
}
