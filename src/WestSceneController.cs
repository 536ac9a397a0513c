/// <summary>
/// West outdoor scene controller inheriting all setup from the outdoor scene base.
/// </summary>
public class WestSceneController : OutdoorSceneInstance<WestSceneController>
{
}
