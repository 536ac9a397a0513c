/*
 * Counts the mini-game clock down from timeMaximum. After StartCountDownTime, a coroutine raises
 * OnTimeChanged once per frame, and the handler added in Awake subtracts the frame time and
 * refreshes the time box. The RemainingTime setter clamps the value, starts a repeating warning
 * sound once it drops below lastChancePeriod, and sets IsTimeUp at zero, which stops the sound and
 * raises OnTimeUp. The warning repeats faster as time runs out.
 */
using System;
using System.Collections;
using UnityEngine;

public class MiniGameTimeController : MonoBehaviour
{
    public event Action<float> OnTimeChanged;
    public event Action OnTimeUp;

    [SerializeField]
    float timeMaximum;
    [SerializeField]
    float lastChancePeriod;
    [SerializeField]
    MiniGameTimeboxController miniGameTimeboxController;

    [SerializeField]
    AudioClip audioClipLastChancePeriod;

    public float repeatTimePlaySoundMax;
    float repeatTimePlaySound;

    float remainingTime;
    bool isTimeUp;
    bool isLastChance;

    Coroutine countDownCoroutine;
    Coroutine playSoundLastChanceCoroutine;

    public float TimeMaximum { get { return timeMaximum; } }

    public float LastChancePeriod { get { return lastChancePeriod; } }

    public float RemainingTime
    {
        get
        {
            return remainingTime;
        }

        set
        {
            // Clamped to the range 0..TimeMaximum; the check on isLastChance makes the warning
            // sound start only once instead of on every tick.
            remainingTime = Mathf.Clamp(value, 0f, TimeMaximum);
            if (remainingTime < lastChancePeriod && !isLastChance)
            {
                IsLastChance = true;
            }

            // Assigned on every set; setting it to false only clears the flag, and it becomes true
            // once the clamped time reaches zero.
            IsTimeUp = Mathf.Approximately(remainingTime, 0f);
        }
    }

    public bool IsTimeUp
    {
        get
        {
            return isTimeUp;
        }
        set
        {
            isTimeUp = value;
            if (isTimeUp)
            {
                // remainingTime is zeroed on the field, not through the setter, so this does not
                // loop back here; OnTimeUp is invoked unchecked and needs a subscriber.
                remainingTime = 0f;
                miniGameTimeboxController.UpdateTimeView(RemainingTime);
                StopPlaySoundLastChance();
                OnTimeUp();
            }
        }
    }

    public bool IsLastChance
    {
        get
        {
            return isLastChance;
        }
        set
        {
            isLastChance = value;
            if (isLastChance)
            {
                playSoundLastChanceCoroutine = StartCoroutine(PlaySoundLastChance());
            }
        }
    }

    public string CurrentTimeBoxText { get { return miniGameTimeboxController.CurrentTimeBoxText; } }

    protected virtual void Awake()
    {
        OnTimeChanged += deltaTime =>
        {
            // The handler ignores its argument and reads Time.deltaTime itself; both are the same
            // value when the event is raised by CountdownTime.
            RemainingTime -= Time.deltaTime;
            miniGameTimeboxController.UpdateTimeView(RemainingTime);
        };

        // Set through the property, so a timeMaximum below lastChancePeriod starts the warning
        // sound at once, and a zero maximum sets IsTimeUp at once.
        RemainingTime = timeMaximum;
        miniGameTimeboxController.UpdateTimeView(RemainingTime);
    }

    void Update()
    {
        // In debug mode, pressing S ends the time immediately.
        if (Main.DebugManager.IsDebug && Input.GetKeyDown(KeyCode.S))
        {
            IsTimeUp = true;
        }
    }

    public void StartCountDownTime()
    {
        countDownCoroutine = StartCoroutine(CountdownTime());
    }
    public void StopCountDownTime()
    {
        StopPlaySoundLastChance();
        // Uses the handle stored by StartCountDownTime, so that method must have been called
        // first.
        StopCoroutine(countDownCoroutine);
    }

    public void StopPlaySoundLastChance()
    {
        if (playSoundLastChanceCoroutine.IsNotNull())
        {
            StopCoroutine(playSoundLastChanceCoroutine);
            // Clearing the flag means that if the countdown keeps running below lastChancePeriod,
            // the next tick starts the sound again.
            IsLastChance = false;
        }
    }

    IEnumerator CountdownTime()
    {
        // One wait object is reused every frame; the loop stops once IsTimeUp is true.
        var waitForEndOfFrame = new WaitForEndOfFrame();
        while (!IsTimeUp)
        {
            OnTimeChanged(Time.deltaTime);
            yield return waitForEndOfFrame;
        }
    }

    IEnumerator PlaySoundLastChance()
    {
        repeatTimePlaySound = repeatTimePlaySoundMax;
        while (isLastChance)
        {
            // The gap shrinks with the share of the period left: with repeatTimePlaySoundMax 1,
            // lastChancePeriod 10 and 4 seconds left, the sound repeats after 0.4 seconds, and
            // never sooner than 0.1 seconds.
            var percentTime = remainingTime / lastChancePeriod;
            repeatTimePlaySound = Mathf.Clamp(repeatTimePlaySoundMax * percentTime, 0.1f, repeatTimePlaySoundMax);
            Main.JallalixSoundManager.PlaySound(audioClipLastChancePeriod);
            yield return new WaitForSeconds(repeatTimePlaySound);
        }
    }
}
