/*
 * Base for outdoor scenes. Init shows the main UI without the bag, enables day/night and runs the
 * clock. It then applies day or night lighting, weather and music at once, and again whenever the
 * clock reaches its morning or night interval. At night, fog is on and emission-tagged objects are
 * tinted with the neon colour; by day, fog is off and the tint is black.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OutdoorSceneInstance<T> : SceneInstance<T>, ISceneLight where T : MonoBehaviour
{
    public EnvironmentController environmentController;
    public List<GameObject> lightMaterialObjects;
    public ActionClockBean checkMorningActionClockBean;
    public ActionClockBean checkNightActionClockBean;
    public AudioClip audioClipBGMDay;
    public AudioClip audioClipBGMNight;

    public override void Init()
    {
        Main.UIManager.SetActiveMainUIPanel(true);
        Main.UIManager.generalRoot.SetBagPanel(false);
        Main.DayNightManager.Init(true);
        Main.ClockManager.IsTimeStop = false;
        SceneSetUp();
    }

    protected override void Start()
    {
        base.Start();
        // The emission list is rebuilt from tagged objects at Start, replacing whatever was
        // assigned in the inspector.
        lightMaterialObjects = new List<GameObject>(GameObject.FindGameObjectsWithTag("EmissionObject"));
    }

    private void SceneSetUp()
    {
        CheckDayNight(Main.ClockManager.CurrentTime);

        // Both clock entries share this handler, which ignores the previous time and re-evaluates
        // from the new one.
        Action<DateTime, DateTime> checkDayNightAction = (currentTime, oldTime) => { CheckDayNight(currentTime); };
        checkMorningActionClockBean = new ActionClockBean(checkDayNightAction, TimeIntervalType.Morning, true);
        checkNightActionClockBean = new ActionClockBean(checkDayNightAction, TimeIntervalType.Night, true);

        Main.ClockManager.AddActionClock(checkMorningActionClockBean);
        Main.ClockManager.AddActionClock(checkNightActionClockBean);
    }

    public void CheckDayNight(DateTime currentTime)
    {
        environmentController.Init(currentTime);
        Main.WeatherManager.SetWeatherEfx(Main.ClockManager.TodayWeather);
        // Night is any time of day outside the constant day range.
        bool isInRange = MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(currentTime.TimeOfDay);
        SetNightAmbient(!isInRange);
        PlayBgm();
    }

    public void SetNightAmbient(bool isActive)
    {
        Color color = isActive ? MirynConstants.NIGHT_NEON_LIGHT_COLOR : new Color(0, 0, 0);
        RenderSettings.fog = isActive;
        ChangeMaterialAmbient(lightMaterialObjects, color);
    }

    public override void PlayBgm()
    {
        // Music changes only when both the day and night clips are set, and the choice follows the
        // clock's IsDay flag rather than the range tested in CheckDayNight.
        if (audioClipBGMDay != null && audioClipBGMNight != null)
        {
            Main.JallalixSoundManager.PlayMusic(Main.ClockManager.IsDay ? audioClipBGMDay : audioClipBGMNight);
        }
    }
}
