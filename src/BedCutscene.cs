/*
 * Plays the bed cutscene: it starts the sleep music, fades a full-screen fader in and back out
 * over FADER_DURATION each, then calls the stored callback. After BGM_TRIGGER_DURATION seconds it
 * asks the active scene controller, through SendMessage, to play its own background music. The
 * fader is found by the "Fader" tag or created once from the prefab, and is then reused.
 */
using UnityEngine;

public class BedCutscene : MonoBehaviour
{
    const float BGM_TRIGGER_DURATION = 10;
    const float FADER_DURATION = 2;

    [SerializeField]
    AudioClip audioClip;
    [SerializeField]
    GameObject faderPrefab;

    GameObject fader;
    System.Action callback;

    public void Show(System.Action callback = null)
    {
        this.callback = callback;
        Main.JallalixSoundManager.PlayMusic(audioClip, false);
        MonoInstance<CoroutineUtil>.Instance.Wait(BGM_TRIGGER_DURATION, new Routine.RoutineCallback(routine =>
        {
            GameObject mapController = Main.NavigationManager.GetActiveSceneController();
            mapController.SendMessage("PlayBgm");
        }));

        ShowSceneFader();
    }

    void ShowSceneFader()
    {
        CreateSceneFader();

        fader.SetActive(true);
        // Tweens the alpha to 1 over 2 seconds; on finish, HideSceneFader tweens it back to 0, so
        // the whole fade takes 4 seconds.
        TweenAlpha tw = TweenAlpha.Begin(fader, FADER_DURATION, 1, 0);
        tw.method = UITweener.Method.EaseInOut;
        var callback = new EventDelegate(() =>
        {
            HideSceneFader();
        });
        callback.oneShot = true;
        tw.AddOnFinished(callback);
    }

    void HideSceneFader()
    {
        TweenAlpha tw = TweenAlpha.Begin(fader, FADER_DURATION, 0, 0);
        tw.method = UITweener.Method.EaseInOut;
        var callback = new EventDelegate(() =>
        {
            fader.SetActive(false);

            // The callback runs only after the fader is hidden again, and a null callback is
            // allowed.
            if (this.callback != null)
                this.callback();
        });
        callback.oneShot = true;
        tw.AddOnFinished(callback);
    }

    void CreateSceneFader()
    {
        if (!fader)
        {
            fader = GameObject.FindWithTag("Fader");
            if (!fader)
            {
                fader = MonoSingleton<GameObjectUtil>.Instance.AddChild(Main.UIManager.mainUIPanel, faderPrefab);
            }
        }
    }
}
