/// <summary>
/// South-west outdoor scene controller with no members beyond the outdoor base.
/// </summary>
public class SouthWestSceneController : OutdoorSceneInstance<SouthWestSceneController>
{
}
