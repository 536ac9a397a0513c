/// <summary>
/// Outdoor scene controller that takes all of its behaviour from the outdoor base.
/// </summary>
public class SchoolSceneController : OutdoorSceneInstance<SchoolSceneController>
{
}
