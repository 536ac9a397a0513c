/// <summary>
/// Moves the player on when executed, after calling OnFinished. A BusStopController on the same
/// object opens its UI instead of loading. Otherwise LoadScene saves first when the target is the
/// greenhouse minigame, stores the target portal number for the next scene and loads that scene.
/// </summary>
public class WarpPortalNpcController : InteractableObject
{
    public SceneType targetScene;
    public int sourceWarpPortalNumber;
    public int targetWarpPortalNumber;

    public override void Execute()
    {
        OnFinished();
        var busStopController = GetComponent<BusStopController>();

        if (busStopController)
        {
            busStopController.OpenUI();
        }
        else
        {
            LoadScene();
        }
    }

    public void LoadScene()
    {
        if (targetScene == SceneType.MiniGameGreenHouse)
        {
            Main.SaveManager.Save(false);
        }

        Main.NavigationManager.SaveSceneWarpPortalNumber = targetWarpPortalNumber;
        Main.NavigationManager.LoadSceneFromActiveSceneController(targetScene);
    }
}
