/*
 * Splash screen that hides the UI, stops the clock and shows the build version. It then cycles
 * through the logos one at a time behind a fader before loading the login scene as root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashSceneController : SceneInstance<SplashSceneController>
{
    [SerializeField] private GameObject fader;
    [SerializeField] private GameObject versionLabel;
    [SerializeField] private List<GameObject> logoList;

    public override void Init()
    {
        Main.UIManager.SetActiveMainUIPanel(false);
        Main.ClockManager.IsTimeStop = true;
        Main.DayNightManager.Init(false);
    }

    protected override void Awake()
    {
        base.Awake();
        versionLabel.GetComponent<UILabel>().text = MirynConstants.BUNDLE_VERSION;
    }

    private IEnumerator Start()
    {
        base.Start();
        Main.UIManager.SetActiveMainUIPanel(false);
        var logoQueued = new Queue<GameObject>(logoList);

        yield return new WaitForSeconds(1);
        while (logoQueued.IsNotNullOrEmpty())
        {
            var go = logoQueued.Dequeue();

            // For each logo, the fader snaps opaque, the logo appears, the fader clears over 0.3
            // s, the logo holds for 3 s, and the fader closes again. That is about 3.9 s per logo,
            // so with two logos NextScene is called about 8.8 s after Start begins.
            TweenAlpha.Begin(fader, 0, 1);
            yield return new WaitForSeconds(0.3f);
            go.SetActive(true);
            TweenAlpha.Begin(fader, 0.3f, 0);
            yield return new WaitForSeconds(3f);
            TweenAlpha.Begin(fader, 0.3f, 1);
            yield return new WaitForSeconds(0.3f);
            TweenAlpha.Begin(fader, 0.3f, 1);
            go.SetActive(false);
        }

        NextScene();
    }

    public void NextScene()
    {
        LoadRootScene(SceneType.Login);
    }
}
