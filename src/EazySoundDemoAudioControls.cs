/*
 * Groups an audio clip and its Audio handle with the play, pause and stop buttons, volume slider
 * and paused-status text for inspector setup.
 */
using UnityEngine;
using EazyTools.SoundManager;

[System.Serializable]
public struct EazySoundDemoAudioControls {
    public AudioClip audioclip;
    public Audio audio;

    public UnityEngine.UI.Button playButton;
    public UnityEngine.UI.Button pauseButton;
    public UnityEngine.UI.Button stopButton;
    public UnityEngine.UI.Slider volumeSlider;
    public UnityEngine.UI.Text pausedStatusTxt;
}
