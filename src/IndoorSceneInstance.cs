using UnityEngine;

/// <summary>
/// Indoor area: the main UI shows, the light is the fixed indoor ambient and the clock runs.
/// </summary>
public class IndoorSceneInstance<T> : SceneInstance<T> where T : MonoBehaviour
{
    public override void Init()
    {
        Main.UIManager.SetActiveMainUIPanel(true);
        Main.UIManager.generalRoot.SetBagPanel(false);
        // With auto light off, the day/night cycle does not reach indoor scenes.
        Main.DayNightManager.Init(false);
        Main.ClockManager.IsTimeStop = false;
        PlayBgm();
    }
}
