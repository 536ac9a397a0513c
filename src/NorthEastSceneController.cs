/// <summary>
/// Outdoor scene that relies entirely on inherited outdoor setup, lighting and music.
/// </summary>
public class NorthEastSceneController : OutdoorSceneInstance<NorthEastSceneController>
{
}
