/*
 * Splits the round timer into a spawn window followed by a last-chance period. Each time change
 * recomputes the remaining spawn time, and time-up ends the game.
 */
using UnityEngine;

public class MiniGameGarbageFactoryTimeController : MiniGameTimeController
{
    public float SpawnRemainingTime
    {
        get { return spawnRemainingTime; }
        private set
        {
            spawnRemainingTime = Mathf.Clamp(value, 0, TimeMaximum);
            // For example, with a 10-second last-chance period, the flag turns on once the
            // remaining time reaches 10, which stops new garbage from spawning.
            MonoInstance<MiniGameGarbageFactorySceneController>.Instance.IsDurationLastChancePeriod = Mathf.Approximately(spawnRemainingTime, 0);
        }
    }
    private float spawnRemainingTime;


    public float SpawnMaxTime
    {
        get { return TimeMaximum - LastChancePeriod; }
    }

    protected override void Awake()
    {
        base.Awake();
        OnTimeChanged += (deltaTime) => { SpawnRemainingTime = RemainingTime - LastChancePeriod; };
        OnTimeUp += () => { MonoInstance<MiniGameGarbageFactorySceneController>.Instance.IsGameOver = true; };
    }
}
