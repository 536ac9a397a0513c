/*
 * Switches the skybox, the active day light and the ambient colour to match the in-game hour.
 * Start registers an hourly clock action that calls the fading SetLight, while Init applies the
 * current time at once. With auto light off, every light is disabled and only a flat grey ambient
 * is set. Each change tweens the newly active light from the previous light's rotation and colour,
 * and tweens the ambient towards the chosen colour scaled by today's weather factor.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class DayNightManager : MonoSingleton<DayNightManager>
{
    public List<DayLightColorComponet> dayLightColors;

    [Header("SkyBox")]
    public Material daySkybox;
    public Material nightSkybox;

    private bool isEnableAutoLight = true;
    private DayLightColorComponet oldLight;
    private DayLightColorComponet currentLight;

    private float weatherFactor = 1f;

    const float LIGHT_FADE_TIME = 1f;

    /// <summary>
    /// Kept so Init can finish any running ambient fade before applying a new light instantly.
    /// </summary>
    Tweener ambientTween;

    public void Start()
    {
        System.Action<System.DateTime, System.DateTime> action = (currentTime, oldTime) =>
        {
            SetLight(currentTime);
        };
        ActionClockBean hourActionClockBean = new ActionClockBean(action, TimeIntervalType.Hour, false, false);
        Main.ClockManager.AddActionClock(hourActionClockBean);

        Main.WeatherManager.SetWeatherLocatorTarget();
    }

    public void Init(bool isEnableAutoLight = true)
    {
        this.isEnableAutoLight = isEnableAutoLight;
        ambientTween.Complete();
        SetLight(Main.ClockManager.CurrentTime,false);
    }

    public void SetSkyBox(System.DateTime dateTime)
    {
        bool isDay = MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(dateTime.TimeOfDay);
        RenderSettings.skybox = isDay ? daySkybox : nightSkybox;
    }

    public void SetLight(System.DateTime dateTime)
    {
        SetLight(dateTime, true);
    }

    public void SetLight(System.DateTime dateTime, bool isFaded)
    {
        // Runs before the auto-light check, so it also records currentLight as oldLight for the
        // next fade.
        TurnOffAllLight();

        if (!isEnableAutoLight)
        {
            // The grey ambient is applied only after the end of the frame.
            MonoInstance<CoroutineUtil>.Instance.Wait(new WaitForEndOfFrame(), x =>
            {
                RenderSettings.ambientLight = new Color(.4f,.4f,.4f);
            });
            return;
        }

        SetSkyBox(dateTime);
        currentLight = DayLightFactory.GetLightComponent(dateTime, dayLightColors);
        currentLight.gameObject.SetActive(true);
        FadeLight(currentLight, isFaded);
    }

    private void FadeLight(DayLightColorComponet newLight, bool isFadeLight)
    {
        // The first fade has no previous light, so it starts from the first entry in
        // dayLightColors.
        if (oldLight.IsNull())
        {
            oldLight = dayLightColors.First();
        }

        weatherFactor = Main.WeatherManager.GetWeatherFactor(Main.ClockManager.TodayWeather); 

        Light newLightLight = newLight.GetComponent<Light>();
        Quaternion rot = newLight.transform.rotation;
        Color newLightColor = newLightLight.color;

        // The target rotation and colour are saved and the light is set to the old light's values,
        // so the tweens below animate from old to new. With isFadeLight false the duration is 0
        // and the end values apply at once.
        newLightLight.color = oldLight.GetComponent<Light>().color;
        newLight.transform.rotation = oldLight.transform.rotation;

        float fadeTime = isFadeLight ? LIGHT_FADE_TIME : 0f;

        newLight.transform.DORotate(rot.eulerAngles, fadeTime);
        // Uses currentLight, which SetLight has just set to newLight. Multiplying a Color by a
        // float also scales alpha: ambient (0.5,0.5,0.5,1) with factor 0.8 tweens to
        // (0.4,0.4,0.4,0.8).
        ambientTween = DOTween.To(() => RenderSettings.ambientLight, x => RenderSettings.ambientLight = x, currentLight.ambientColor * weatherFactor, fadeTime);
        newLight.GetComponent<Light>().DOColor(newLightColor, fadeTime);
    }

    public void TurnOffAllLight()
    {
        // Must run before currentLight is reassigned, or the fade would start from the new light
        // itself.
        oldLight = currentLight;
        dayLightColors.ForEach(x => x.gameObject.SetActive(false));
    }
}
