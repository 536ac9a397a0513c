/// <summary>
/// Outdoor district scene controller adding nothing to the shared outdoor scene base.
/// </summary>
public class NorthWestDistrictSceneController : OutdoorSceneInstance<NorthWestDistrictSceneController>
{
}
