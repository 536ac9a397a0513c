/// <summary>
/// South outdoor scene controller relying wholly on the inherited outdoor scene logic.
/// </summary>
public class SouthSceneController : OutdoorSceneInstance<SouthSceneController>
{
}
