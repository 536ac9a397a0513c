using UnityEngine;

/// <summary>
/// 遊戲管理者
/// </summary>
public class GameManager : GameManagerBase
{
    /// <summary>
    /// 是否遊戲暫停
    /// 時間存放於Time.timeScale 逎場當0 就暫停
    /// </summary>
    public override bool IsGamePaused
    {
        // Setting the value also drives Time.timeScale, which freezes every scaled-time system
        // while paused.
        get => base.IsGamePaused;
        set
        {
            base.IsGamePaused = value;
            Time.timeScale = IsGamePaused ? 0f : 1f;
        }
    }
}
