/// <summary>
/// Indoor living-room scene whose Start only defers to the inherited Start.
/// </summary>
public class PlayerLivingRoomSceneController : IndoorSceneInstance<PlayerLivingRoomSceneController>
{
    protected override void Start()
    {
        base.Start();
    }
}
