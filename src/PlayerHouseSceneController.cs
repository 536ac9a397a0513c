/// <summary>
/// Outdoor house scene controller using the outdoor base behaviour without changes.
/// </summary>
public class PlayerHouseSceneController : OutdoorSceneInstance<PlayerHouseSceneController>
{
}
