/*
 * Drives the game's UI and presentation code through a simulated engine and checks what the player
 * would see or hear. The behaviour covered is gestures on a widget, button feedback, popup
 * animation, music that survives or ends with a scene, the camera's follow, close-up and culling,
 * and objects shown by a time condition. Each test boots with Game.Boot, fakes input through
 * Input, and advances time between input and assertions, by frames with Engine.Step or by seconds
 * with Engine.Run. Prefabs come from Resources and are cloned by Make.
 */
using System;
using EazyTools.SoundManager;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PresentationTests
{
    /// <summary>
    /// A gesture handler as a widget's own script would be: it counts what it is sent.
    /// </summary>
    private class GestureLog : MonoBehaviour, IGestureSingleTapUp, IGestureDoubleTab, IGestureLongPress, IGestureFling
    {
        public int taps, doubleTaps, longPresses;
        /// <summary>
        /// Only single and double taps set this, so after a long press it still holds the last
        /// tapped object.
        /// </summary>
        public GameObject tapped;
        public void OnGestureSingleTapUp(GameObject go) => (taps, tapped) = (taps + 1, go);
        public void OnGestureDoubleTap(GameObject go) => (doubleTaps, tapped) = (doubleTaps + 1, go);
        public void OnGestureLongPress(GameObject go) => longPresses++;
        public Vector2 flingVelocity;
        /// <summary>
        /// Keeps only the latest fling, so a later fling overwrites an earlier one.
        /// </summary>
        public void OnGestureFling(ParamFlingEvent param) => flingVelocity = param.Velocity;
    }

    /// <summary>
    /// Sets mouse button 0 and then steps, so a press lasts the given number of frames: Press(true,
    /// 10) holds the button for ten frames.
    /// </summary>
    private static void Press(bool pressed, int frames = 1)
    {
        Input.SetMouseButton(0, pressed);
        Engine.Step(frames);
    }

    /// <summary>
    /// Loads the prefab component by its Resources path and returns the clone's component, leaving
    /// the loaded asset itself unchanged.
    /// </summary>
    private static T Make<T>(string path) where T : Component
    {
        return Object.Instantiate(Resources.Load<T>(path));
    }

    [Fact]
    public void AWidgetTellsATapFromADoubleTapAndALongPress()
    {
        Game.Boot();
        var uiCamera = new GameObject("UICamera").AddComponent<Camera>();
        uiCamera.gameObject.AddComponent<UICamera>();
        uiCamera.orthographic = true;
        // Half the screen height as orthographic size makes the view Screen.height world units
        // tall, one unit per pixel.
        uiCamera.orthographicSize = Screen.height / 2f;
        uiCamera.transform.position = new Vector3(0, 0, -10);
        var card = Make<GestureDetector>("Prefabs/UI/GestureCard");
        GestureLog log = card.gameObject.AddComponent<GestureLog>();
        // One step lets the detector and the log start before any input arrives.
        Engine.Step();
        // The pointer stays at the screen centre for every gesture below until the drag moves it.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);

        Press(true);
        Press(false);
        // Half a second passes before checking, so a lone release is judged as a tap and not as
        // the start of a double tap.
        Engine.Run(0.5f);
        Assert.Equal((1, 0, 0), (log.taps, log.doubleTaps, log.longPresses));
        Assert.Same(card.gameObject, log.tapped);

        // Two press and release pairs, one frame each, count as one double tap and add no single
        // tap: taps stays at 1.
        Press(true);
        Press(false);
        Press(true);
        Press(false);
        Engine.Run(0.5f);
        Assert.Equal((1, 1, 0), (log.taps, log.doubleTaps, log.longPresses));
        Assert.Same(card.gameObject, log.tapped);

        // A ten-frame hold is a long press; tapped is not checked because OnGestureLongPress does
        // not set it.
        Press(true, 10);
        Press(false);
        Engine.Run(0.5f);
        Assert.Equal((1, 1, 1), (log.taps, log.doubleTaps, log.longPresses));

        // A quick drag of 150 px: three moves, then the release, one frame each.
        Vector3 start = Input.mousePosition;
        Press(true);
        for (int i = 1; i <= 3; i++)
        {
            Input.mousePosition = start + new Vector3(50 * i, 0);
            Engine.Step();
        }
        Press(false);
        // Four frames cover the 150 px, so x velocity is 150 / (4 * FixedStep); with a step of
        // 0.02 s that is 1875 px/s, compared to one decimal place.
        Assert.Equal(150 / (4 * Engine.FixedStep), log.flingVelocity.x, 1);
    }

    [Fact]
    public void AButtonTakesItsFeedbackFromTheButtonManagerAndADisabledOneIgnoresClicks()
    {
        Game.Boot();
        var button = Make<JallalixButton>("Prefabs/UI/Button");
        int clicks = 0;
        EventDelegate.Add(button.onClick, () => clicks++);
        Engine.Step();

        // After one step the button carries the ButtonManager's positive click sound, a volume of
        // 0.8 and the manager's press scale on its UIButtonScale.
        Assert.Equal(Main.ButtonManager.positiveSound, button.clickSound);
        Assert.Equal(0.8f, button.volume);
        Assert.Equal(Main.ButtonManager.pressScale, button.GetComponent<UIButtonScale>().pressed);
        // SendMessage("OnClick") delivers the same message a UI click would.
        button.gameObject.SendMessage("OnClick");
        Assert.Equal(1, clicks);

        // Once disabled, a click no longer reaches onClick and the label turns to its disabled
        // colour.
        button.SetState(false);
        button.gameObject.SendMessage("OnClick");
        Assert.Equal(1, clicks);
        Assert.Equal(button.labelDisabledColor, button.label.color);
    }

    [Fact]
    public void APopupGrowsInShrinksAwayAndGrowsInAgain()
    {
        Game.Boot();
        var popup = Make<JallalixPopup>("Prefabs/UI/Popup");
        Transform content = popup.transform.Find("Content");
        GameObject dim = popup.transform.Find("Dim").gameObject;
        Engine.Step();

        bool shown = false, dismissed = false;
        // The callback runs after the grow animation, which finishes within half a second at full
        // scale with the dim shown at 0.6 alpha.
        popup.Show(() => shown = true);
        Engine.Run(0.5f);
        Assert.True(shown);
        Assert.Equal(Vector3.one, content.localScale);
        Assert.True(dim.activeSelf);
        Assert.Equal(0.6f, dim.GetComponent<UIWidget>().alpha, 3);

        // Dismiss shrinks the content to zero, hides the dim and then calls its callback.
        popup.Dismiss(() => dismissed = true);
        Engine.Run(0.5f);
        Assert.True(dismissed);
        Assert.Equal(Vector3.zero, content.localScale);
        Assert.False(dim.activeSelf);

        // Show works again after a dismiss and without a callback.
        popup.Show();
        Engine.Run(0.5f);
        Assert.Equal(Vector3.one, content.localScale);
    }

    [Fact]
    public void PersistentMusicResumesWhereItPausedAndSceneMusicStopsOnTheNextScene()
    {
        Game.Boot();
        Game.LoadScene("PlayerBedRoom");
        JallalixSoundManager sound = Main.JallalixSoundManager;
        var theme = Resources.Load<AudioClip>("Sounds/Theme");
        var sceneMusic = Resources.Load<AudioClip>("Sounds/Bedroom");

        // The second argument marks the theme as persistent music.
        sound.PlayMusic(theme, true);
        Audio themeAudio = SoundManager.GetMusicAudio(theme);
        sound.PauseMusic(theme);
        Assert.False(themeAudio.IsPlaying);
        // Playing a paused persistent track resumes the same Audio object instead of making a new
        // one.
        sound.PlayMusic(theme, true);
        Assert.Same(themeAudio, SoundManager.GetMusicAudio(theme));
        Assert.True(themeAudio.IsPlaying);

        // Scene music played without the persistent flag is gone once another scene loads, so
        // GetMusicAudio returns null for it.
        sound.PlayMusic(sceneMusic);
        Assert.True(SoundManager.GetMusicAudio(sceneMusic).IsPlaying);
        Game.LoadScene("West");
        Assert.Null(SoundManager.GetMusicAudio(sceneMusic));

        sound.PlayMusic(theme, true);
        Assert.True(SoundManager.GetMusicAudio(theme).IsPlaying);
        // StopMusic removes the Audio, unlike PauseMusic.
        sound.StopMusic(theme);
        Assert.Null(SoundManager.GetMusicAudio(theme));

        // With the four-argument overload the last false turns looping off.
        sound.PlayMusic(theme, JallalixSoundManager.DEFAULT_VOLUME, true, false);
        Assert.False(SoundManager.GetMusicAudio(theme).loop);
    }

    [Fact]
    public void TheCameraFollowsThePlayerClosesUpOnATraderAndFadesWhatBlocksIt()
    {
        Game.Boot();
        Game.LoadScene("West");
        // A second and a half lets the scene and the player settle before the offset is measured.
        Engine.Run(1.5f);
        Transform player = Main.CharacterManager.PlayerMovement.transform;
        var camera = Object.FindObjectOfType<CameraController>();
        Vector3 offset = camera.transform.position - player.position;
        // The camera has no parent, so following the player is done by its controller and not by
        // the hierarchy.
        Assert.Null(camera.transform.parent);

        Game.ClickGround(player.position + new Vector3(3, 0, 0));
        Engine.Run(2f);
        // After the player walks 3 units, the camera sits at the same offset from it.
        Assert.Equal(player.position + offset, camera.transform.position);

        var trader = new GameObject("Trader").transform;
        trader.position = new Vector3(10, 0, 10);
        var sequence = camera.GetComponent<CameraSequenceController>();
        // LookAt moves the camera onto the target within one step.
        sequence.LookAt(trader.gameObject);
        Engine.Step();
        Assert.Equal(trader.position, camera.transform.position);
        Assert.Same(camera.GetComponent<Camera>(), CameraUtil.Instance.MainCamera);

        // CancelLook returns the camera to its follow offset within one step.
        sequence.CancelLook();
        Engine.Step();
        Assert.Equal(player.position + offset, camera.transform.position);

        // A wall between the camera and the player fades while it blocks the view.
        var wall = Object.Instantiate(Resources.Load<CameraCullingTarget>("Prefabs/World/CullingWall"), player.position + offset / 2, Quaternion.identity);
        Engine.Step();
        var renderer = wall.GetComponent<MeshRenderer>();
        Material faded = renderer.materials[0];
        Assert.Equal(0.1f, faded.GetColor("_Color").a, 3);
        // Turning the culling collider off restores full alpha at once, with no step in between.
        camera.cameraCulling.SetColliderActive(false);
        Assert.Equal(1f, renderer.materials[0].GetColor("_Color").a, 3);
        // Out of the view and back, it fades with the same material, not a new one each time.
        camera.cameraCulling.SetColliderActive(true);
        wall.transform.position += new Vector3(0, 100, 0);
        Engine.Step();
        wall.transform.position -= new Vector3(0, 100, 0);
        Engine.Step();
        Assert.Same(faded, renderer.materials[0]);
    }

    [Fact]
    public void AnObjectIsShownOnlyWhileItsLocationConditionHolds()
    {
        Game.Boot();
        Game.LoadScene("West");
        // The first stall starts at 20:00 and the second at 07:00 the next morning.
        Main.ClockManager.CurrentTime = new DateTime(2021, 3, 1, 20, 0, 0);
        var night = Make<ConditionSwitchComponent>("Prefabs/World/NightStall");
        Engine.Step();
        Main.ClockManager.CurrentTime = new DateTime(2021, 3, 2, 7, 0, 0);
        var morning = Make<ConditionSwitchComponent>("Prefabs/World/NightStall");
        Engine.Step();

        // The night stall stays shown even after the clock moves to morning and a step passes, so
        // each stall takes its state from the time it started at.
        Assert.True(night.transform.Find("Stall").gameObject.activeSelf);
        Assert.False(morning.transform.Find("Stall").gameObject.activeSelf);
    }
}
