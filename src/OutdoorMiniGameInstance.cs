/*
 * Outdoor mini-game base that, after the mini-game setup and its time skip, enables day/night and
 * initialises the environment for the resulting time.
 */
using UnityEngine;

public class OutdoorMiniGameInstance<T> : MiniGameSceneInstance<T> where T : MonoBehaviour
{
    public EnvironmentController environmentController;

    public override void Init()
    {
        base.Init();
        Main.DayNightManager.Init(true);
        environmentController.Init(Main.ClockManager.CurrentTime);
    }
}
