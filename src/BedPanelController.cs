/*
 * Runs the sleep panel. Show pauses the game and displays the panel, and the up and down buttons
 * pick a sleep length from 1 to 23 hours, starting at 8. Sleep hands off to the bed cutscene, and
 * one second later the clock skips the chosen hours and the game is saved. The cutscene's end
 * calls Close, which unpauses and destroys the panel.
 */
using UniRx;
using UnityEngine;

public class BedPanelController : MonoBehaviour
{
    const string TIME_FORMAT = "{0} Hours";
    const int MAX_SLEEP_TIME = 23;
    const int MIN_SLEEP_TIME = 1;
    const float FADER_DURATION = 2f;

    [SerializeField]
    GameObject container;
    [SerializeField]
    UILabel clockTime;

    [SerializeField]
    UIButton upButton;
    [SerializeField]
    UIButton downButton;
    [SerializeField]
    UIButton backButton;
    [SerializeField]
    UIButton sleepButton;
    [SerializeField]
    BedCutscene bedCutSceneCtrl;

    int hourToSleep = 8;

    void Start()
    {
        UpdateTimeLabel(hourToSleep);

        EventDelegate.Add(upButton.onClick, () =>
        {
            SetSleepTime(1);
        });
        EventDelegate.Add(downButton.onClick, () =>
        {
            SetSleepTime(-1);
        });

        EventDelegate.Add(sleepButton.onClick, () =>
        {
            Observable.Timer(System.TimeSpan.FromSeconds(1)).Subscribe(x => {
                Main.ClockManager.TimeSkip(hourToSleep);
                Main.SaveManager.Save(true);
            });

            bedCutSceneCtrl.Show(Close);
            // Undoes the pause set in Show before the cutscene runs; the panel object stays alive,
            // hidden, until Close destroys it.
            Time.timeScale = 1;
            container.SetActive(false);
        });

        EventDelegate.Add(backButton.onClick, Close);
    }

    void SetSleepTime(int changeHour)
    {
        hourToSleep += changeHour;
        // Clamped, so pressing down at 1 or up at 23 leaves the value unchanged.
        hourToSleep = Mathf.Clamp(hourToSleep, MIN_SLEEP_TIME, MAX_SLEEP_TIME);
        UpdateTimeLabel(hourToSleep);
    }

    public void Show()
    {
        Time.timeScale = 0;
        container.SetActive(true);
    }

    void UpdateTimeLabel(int hour)
    {
        clockTime.text = string.Format(TIME_FORMAT, hour);
    }

    void Close()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }
}
