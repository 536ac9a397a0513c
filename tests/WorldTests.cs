/*
 * Tests how moving the game clock forward changes the world. It covers night lighting, fog, skybox
 * and music in an outdoor district, daily weather and its rain effect, the clock tower chime,
 * friendship and quest offers, and the daily conservation spawns. Each test starts the clock at a
 * fixed time through the ClockTests helpers and walks into the West. It then calls Skip, which
 * jumps the clock and runs the engine a little over a second so that one tick handles the jump.
 * Assertions read shared state on Main's managers and on Unity's RenderSettings.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using EazyTools.SoundManager;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Sets the clock held at Login to the given time, as a loaded save sets it, and walks into an
    /// outdoor district (the West), where the clock runs.
    /// </summary>
    private static ClockManager StartInTheWestAt(string time)
    {
        ClockManager clock = ClockTests.StartClockAt(time);
        GoTo(SceneType.West);
        return clock;
    }

    private static void GoTo(SceneType scene) => ClockTests.GoTo(scene);

    /// <summary>
    /// Skips the given hours and lets the clock tick once over them.
    /// </summary>
    private static void Skip(double hours)
    {
        Main.ClockManager.TimeSkip(hours);
        Engine.Run(1.1f);
    }

    [Fact]
    public void AnOutdoorDistrictTurnsToNightWithItsLightFogGroupsAndMusic()
    {
        ClockManager clock = StartInTheWestAt("2021-03-01T18:50:00");
        EnvironmentController environment = UnityEngine.Object.FindObjectOfType<WestSceneController>().environmentController;
        Assert.True(environment.dayGroup.activeSelf);
        Assert.False(environment.nightGroup.activeSelf);
        Assert.False(RenderSettings.fog);
        Assert.Same(Main.DayNightManager.daySkybox, RenderSettings.skybox);
        Assert.True(SoundManager.GetMusicAudio(Resources.Load<AudioClip>("Sounds/BGM/WestDay")).IsPlaying);

        // To 18:58:30; the tick lands on 19:00:00, where the day ends and every hour's action runs.
        Skip(8.5 / 60);
        Assert.True(RenderSettings.fog);
        Assert.False(environment.dayGroup.activeSelf);
        Assert.True(environment.nightGroup.activeSelf);
        Assert.Same(Main.DayNightManager.nightSkybox, RenderSettings.skybox);
        Assert.Null(SoundManager.GetMusicAudio(Resources.Load<AudioClip>("Sounds/BGM/WestDay")));
        Assert.True(SoundManager.GetMusicAudio(Resources.Load<AudioClip>("Sounds/BGM/WestNight")).IsPlaying);

        // From 19:00 the skip goes to about 23:00, and by then only the light named Night is
        // active.
        Skip(4);
        Assert.Equal("Night", Main.DayNightManager.dayLightColors.Single(light => light.gameObject.activeSelf).name);
        Engine.Run(1);
        float factor = Main.WeatherManager.GetWeatherFactor(clock.TodayWeather);
        // The ambient red channel is the night base of 0.2 scaled by the day's weather factor,
        // compared to three decimal places.
        Assert.Equal(0.2f * factor, RenderSettings.ambientLight.r, 3);
    }

    [Fact]
    public void EachDayDrawsItsWeatherAndRainFollowsThePlayerOutdoors()
    {
        ClockManager clock = StartInTheWestAt("2021-03-01T12:00:00");
        // Each pass skips one day. The 30-day cap ends the loop if rain never comes, and the check
        // after the loop then fails. Over all these days the season stays Autumn.
        for (int day = 0; day < 30 && clock.TodayWeather != Weather.Rain; day++)
        {
            Skip(24);
            Assert.Equal(Season.Autumn, clock.CurrentSeason);
        }
        Assert.Equal(Weather.Rain, clock.TodayWeather);

        // The rain is checked in the ClockTower scene. Its single child effect has unit x and z
        // scale, and a rainy day's factor is 0.8.
        GoTo(SceneType.ClockTower);
        FollowTarget locator = Main.WeatherManager.weatherLocator;
        Assert.Equal(Main.CharacterManager.PlayerMovement.gameObject, locator.target);
        Assert.Equal(1, locator.transform.childCount);
        Vector3 rainScale = locator.transform.GetChild(0).localScale;
        Assert.Equal(1f, rainScale.x);
        Assert.Equal(1f, rainScale.z);
        Assert.Equal(0.8f, Main.WeatherManager.GetWeatherFactor(clock.TodayWeather));

        // Outdoors on the next day without rain, the effect is gone.
        for (int day = 0; day < 30 && clock.TodayWeather == Weather.Rain; day++)
        {
            Skip(24);
        }
        GoTo(SceneType.West);
        // A Unity object reads as false when it is null or destroyed, so this checks that the
        // locator was removed.
        Assert.False(Main.WeatherManager.weatherLocator);
    }

    [Fact]
    public void TheClockTowerChimesEachHourWhileItsSceneIsLoaded()
    {
        ClockManager clock = StartInTheWestAt("2021-03-01T09:50:00");
        GoTo(SceneType.ClockTower);
        AudioClip chime = Resources.Load<AudioClip>("Sounds/ClockTowerChime");

        // A skip of 0.1 h goes from 09:50 to 09:56 and crosses no hour, so nothing chimes. The
        // next hour crosses 10:00, so there is one chime.
        Assert.Equal(0, ChimesOnTheHour(clock, chime, 0.1));
        Assert.Equal(1, ChimesOnTheHour(clock, chime, 1));

        GoTo(SceneType.West);
        // Once the tower scene is gone, crossing 11:00 makes no chime.
        Assert.Equal(0, ChimesOnTheHour(clock, chime, 1));
    }

    /// <summary>
    /// Skips the hours with the clock held, then lets it tick once and counts the sounds of the clip
    /// that tick started (a blank clip ends on the next frame).
    /// </summary>
    private static int ChimesOnTheHour(ClockManager clock, AudioClip clip, double hours)
    {
        // With the clock held, running 1.1 s lets chimes from earlier ticks end without time
        // moving. Only the sounds from the coming tick are counted.
        clock.IsTimeStop = true;
        Engine.Run(1.1f);
        clock.TimeSkip(hours);
        clock.IsTimeStop = false;
        Engine.Step();
        // The sound manager keeps what plays by id and hands out only ids: its table is read here.
        var audios = (IDictionary)typeof(SoundManager).GetField("audios", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return audios.Values.Cast<Audio>().Count(audio => audio.clip == clip && audio.IsPlaying);
    }

    [Fact]
    public void EachDayFriendshipFadesTheGiftCapResetsAndQuestsAreOffered()
    {
        StartInTheWestAt("2021-03-01T12:00:00");
        NpcBean neng = Main.NpcManager.NpcPod.NpcBeanDict["neng"];
        QuestBean momDaily = Main.QuestManager.QuestPod.QuestBeanDict["daily_mom_7"];
        // A nonzero gift tally shows that the daily reset clears it back to 0.
        neng.SendGiftFriendPointAtDay = 20;

        Skip(24);
        Assert.Equal(0, neng.SendGiftFriendPointAtDay);
        Assert.Equal("quest_neng_1", neng.AssignQuestName);
        Assert.Equal(QuestState.Abandoned, Main.QuestManager.QuestPod.QuestBeanDict["quest_neng_1"].QuestState);
        Assert.Equal(QuestState.Abandoned, momDaily.QuestState);
        // After one day friendship has faded to 15. After two more days it reads 14, while the
        // assigned quest stays the same.
        Assert.Equal(15, neng.FriendPoint);

        // Marking the daily quest a success shows that the later days reset it to Abandoned again.
        momDaily.QuestState = QuestState.Success;
        Skip(24);
        Skip(24);
        Assert.Equal(QuestState.Abandoned, momDaily.QuestState);
        Assert.Equal(14, neng.FriendPoint);
        Assert.Equal("quest_neng_1", neng.AssignQuestName);
    }

    [Fact]
    public void EachDayTheConservationItemsAreResetAndSomeSpawn()
    {
        StartInTheWestAt("2021-03-01T12:00:00");
        ConserveManager conserve = Main.ConserveManager;
        // In the loaded state, roach 5 starts out collected. Turtle 1 is marked collected so the
        // test can see the day clear it.
        Assert.Equal(ConserveType.Collected, conserve.GetCockRoachCollect(5));
        conserve.SetTurtleCollect(1, true);

        Skip(24);
        // The ids run from 1 to 5.
        ConserveType[] roaches = Enumerable.Range(1, 5).Select(conserve.GetCockRoachCollect).ToArray();
        ConserveType[] trash = Enumerable.Range(1, 5).Select(conserve.GetTrashCollect).ToArray();
        // After the reset, one or two of the five roaches and of the five trash items spawn, and
        // none stays collected.
        Assert.InRange(roaches.Count(state => state == ConserveType.Spawn), 1, 2);
        Assert.All(roaches, state => Assert.NotEqual(ConserveType.Collected, state));
        Assert.InRange(trash.Count(state => state == ConserveType.Spawn), 1, 2);
        Assert.All(trash, state => Assert.NotEqual(ConserveType.Collected, state));
        Assert.False(conserve.GetTurtleCollect(1));
    }
}
