using UnityEngine;

/// <summary>
/// Mini-game scene indoors: the mini-game setup with the fixed indoor light.
/// </summary>
public class IndoorMiniGameSceneInstance<T> : MiniGameSceneInstance<T> where T : MonoBehaviour
{
    public override void Init()
    {
        base.Init();
        Main.DayNightManager.Init(false);
    }
}
