/*
 * Picks a season's weather from fixed per-season tables and shows the matching effect around the
 * player. Awake fills the tables that GetWeather reads. SetWeatherEfx either clears the effect, or
 * creates a locator object under this manager, points it at the player's movement object and
 * spawns the weather prefab under it. currentWeather lets a repeat call with the same weather skip
 * respawning until ClearWeatherEfx resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeatherManager : MonoSingleton<WeatherManager>
{
    /// <summary>
    /// SpawnWeatherLocator creates this, and ClearWeatherEfx destroys it together with its effect
    /// children.
    /// </summary>
    [HideInInspector]
    public FollowTarget weatherLocator;
    private Dictionary<Season, SeasonBean> seasonData;
    
    [SerializeField] private GameObject rainPrefab;
    [SerializeField] private GameObject snowPrefab;
    [SerializeField] private GameObject leaveFallPrefab;
    private GameObject weatherPrefab;
    
    private Weather currentWeather;

    protected override void Awake()
    {
        base.Awake();
        InitData();
    }

    public Weather GetWeather(Season season)
    {
        // A season without a table entry throws KeyNotFoundException. InitData adds Spring,
        // Summer, Autumn and Winter.
        return seasonData[season].GetWeather();
    }

    public float GetWeatherFactor(Weather weather)
    {
        // Rain and Cloud give 0.8, and every other weather gives 1.
        switch (weather)
        {
            case Weather.Rain:
            case Weather.Cloud:
                return 0.8f;
        }

        return 1;
    }
    
    public void SetWeatherLocatorTarget()
    {
        // This does nothing before a locator exists. The target is the player's movement object
        // from CharacterManager.
        if (weatherLocator)
        {
            weatherLocator.target = Main.CharacterManager.PlayerMovement.gameObject;
        }
    }

    public void SetWeatherEfx(Weather weather)
    {
        // Only rain spawns an effect, and the other listed weathers clear it; snow and leaf-fall
        // prefabs are never picked here, and any weather not listed throws.
        switch (weather)
        {
            case Weather.Clear:
            case Weather.Cloud:
            case Weather.Sunny:
                ClearWeatherEfx();
                return;
            case Weather.Rain:
                weatherPrefab = rainPrefab;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        SpawnWeatherLocator();
        SetWeatherLocatorTarget();
        SpawnWeatherEfx(weather);
    }

    public void ClearWeatherEfx()
    {
        if (weatherLocator)
        {
            Destroy(weatherLocator.gameObject);
            // The weather is reset only when a locator existed, so the next rain call respawns its
            // effect instead of being skipped.
            currentWeather = Weather.Clear;
        }
    }

    private void InitData()
    {
        seasonData = new Dictionary<Season, SeasonBean>();
        var spring = new SeasonBean(Season.Spring,
            new List<WeatherBean>()
            {
                new(Weather.Clear, 65), new(Weather.Cloud, 25), new(Weather.Rain, 10)
            });
        seasonData.Add(Season.Spring, spring);
        
        var summer = new SeasonBean(Season.Summer,
            new List<WeatherBean>()
            {
                new(Weather.Sunny, 40), new(Weather.Clear, 30), new(Weather.Cloud, 25),
                new(Weather.Rain, 5)
            });
        seasonData.Add(Season.Summer, summer);
        
        var autumn = new SeasonBean(Season.Autumn,
            new List<WeatherBean>()
            {
                new(Weather.Clear, 30), new(Weather.Cloud, 30), new(Weather.Rain, 40)
            });
        seasonData.Add(Season.Autumn, autumn);
        
        var winter = new SeasonBean(Season.Winter,
            new List<WeatherBean>()
            {
                new(Weather.Clear, 40), new(Weather.Cloud, 60)
            });
        seasonData.Add(Season.Winter, winter);
    }
    
    private void SpawnWeatherLocator()
    {
        if (!weatherLocator)
        {
            // An empty object parented to this manager carries the FollowTarget. It is made once
            // and then reused.
            weatherLocator = GameObjectUtil.Instance.AddChild(gameObject, new GameObject())
                .AddComponent<FollowTarget>();
            weatherLocator.name = "WeatherLocator";
        }   
    }

    private void SpawnWeatherEfx(Weather weather)
    {
        // Calling this with the same weather as the last spawn does nothing. For a new weather,
        // the old effect children are destroyed first.
        if (currentWeather != weather)
        {
            GameObjectUtil.Instance.DestroyAllChildren(weatherLocator.gameObject);
            
            // The prefab's own position and rotation are used. For a prefab at y 12, the scale
            // becomes (1, 12, 1).
            var weatherObject = Instantiate(weatherPrefab,
                weatherPrefab.transform.position,
                weatherPrefab.transform.rotation);
            // Scale is set to (1, y of the position, 1), taking the object's spawned height as its
            // y scale.
            weatherObject.transform.localScale = new Vector3(1, weatherObject.transform.position.y, 1);
            weatherObject.transform.parent = weatherLocator.transform;
        
            currentWeather = weather;
        }
    }
}
