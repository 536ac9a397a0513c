/*
 * Plays the tower's clip through the sound manager from an hourly ActionClockBean that is
 * registered on Start and removed on OnDestroy.
 */
using System;
using UnityEngine;
public class ClockTowerController : MonoBehaviour
{
    [SerializeField]
    private AudioClip clip;
    private ActionClockBean alarmActionClockBean;
    private void Start()
    {
        Action<DateTime, DateTime> alarmAction = (currentTime, oldTime) =>
        {
            // Both times passed in by the clock are ignored, so every call just plays the clip.
            PlayAlarmSound();
        };

        alarmActionClockBean = new ActionClockBean(alarmAction, TimeIntervalType.Hour, true, false);
        Main.ClockManager.AddActionClock(alarmActionClockBean);
    }

    private void OnDestroy() 
    {
        // Unregistering here stops the clock manager from calling into a destroyed tower.
        Main.ClockManager.RemoveActionClock(alarmActionClockBean);
    }

    private void PlayAlarmSound()
    {
        Main.JallalixSoundManager.PlaySound(clip);
    }
}
