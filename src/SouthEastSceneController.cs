/// <summary>
/// South-east outdoor scene controller built only on the shared outdoor base.
/// </summary>
public class SouthEastSceneController : OutdoorSceneInstance<SouthEastSceneController>
{
}
