/*
 * Shows a ghost only from midnight to 05:59:59 game time. Visibility is rechecked on each scene
 * change, once the clock finishes setting, and every game hour; outside the window, the hourly
 * check also returns the ghost to its spawn point and resets player speed. Each game day the ghost
 * returns to its spawn point, is toggled, and is rechecked. Start adds only the scene hook, so
 * RegisterClock must be called for the clock hooks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GhostManager : MonoBehaviour
{
    public GhostController ghostController;

    readonly TimeRange timeRangeToSpawn = new TimeRange(new TimeSpan(00, 00, 00), new TimeSpan(05, 59, 59));

    private void Start()
    {
        Main.NavigationManager.OnActiveSceneChanged += (_, __) => CheckToActiveGhost();
    }

    public void RegisterClock ()
    {
        Main.ClockManager.WaitSetFinishObsevable().Subscribe(_ => CheckToActiveGhost());
        this.RegisterHourClock();
        this.RegisterDayClock();
    }

    private void RegisterHourClock()
    {
        System.Action<DateTime, DateTime> onClockEvent = (currentTime, oldTime) =>
        {
            this.CheckToActiveGhost();
            this.CheckToClearGhost();
        };
        var actionClock = new ActionClockBean(onClockEvent, TimeIntervalType.Hour);
        Main.ClockManager.AddActionClock(actionClock);
    }

    private void RegisterDayClock()
    {
        // The parameters are the clock's current and old times.
        System.Action<DateTime, DateTime> onClockEvent = (currentTime, oldTime) =>
        {
            this.ResetPlayerSpeed();
            ghostController.ResetPositionToWorldPointSpawnPosition();
            // ToggleActive runs before CheckToActiveGhost, which then sets the active state from
            // the time of day.
            ghostController.ToggleActive();
            
            this.CheckToActiveGhost();
        };
        var actionClock = new ActionClockBean(onClockEvent, TimeIntervalType.Day);
        Main.ClockManager.AddActionClock(actionClock);
    }

    void CheckToActiveGhost ()
    {
        // Speed is recalculated only inside the window: at 03:00 the ghost is activated and its
        // speed updated, while at 12:00 it is just deactivated.
        var currentTimeSpan = Main.ClockManager.CurrentTime.TimeOfDay;
        var isInTimeRage = timeRangeToSpawn.IsIn(currentTimeSpan);
        ghostController.SetActive(isInTimeRage);
        if (isInTimeRage)
            ghostController.RecalculateSpeed(currentTimeSpan);
    }

    void CheckToClearGhost ()
    {
        var currentTimeSpan = Main.ClockManager.CurrentTime.TimeOfDay;

        if (!timeRangeToSpawn.IsIn(currentTimeSpan))
        {
            ghostController.ResetPositionToWorldPointSpawnPosition();
            ghostController.SetActive(false);
            this.ResetPlayerSpeed();
        }
    }

    void ResetPlayerSpeed ()
    {
        // The reset is skipped when no player movement exists.
        if(Main.CharacterManager.PlayerMovement != null)
            Main.CharacterManager.PlayerMovement.ghostBarrier.SetPlayerSpeed(1f);
    }
}
