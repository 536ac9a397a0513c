using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class ClockTests
{
    /// <summary>
    /// The clock has started at boot from the saved time (a new game's, from the database), with
    /// its first tick before or after Splash held it, and Login holds it; there it is set to the
    /// given time as a loaded save sets it, with no interval crossed since.
    /// </summary>
    internal static ClockManager StartClockAt(string time)
    {
        Game.Boot();
        Game.LoadScene(SceneType.Login.ToString());
        ClockManager clock = Main.ClockManager;
        Assert.InRange(clock.CurrentTime, new DateTime(2021, 3, 1, 7, 0, 0), new DateTime(2021, 3, 1, 7, 1, 30));
        Assert.True(clock.IsTimeStop);
        clock.CurrentTime = DateTime.Parse(time);
        clock.UpdateOldTime();
        return clock;
    }

    internal static void GoTo(SceneType scene)
    {
        Main.NavigationManager.LoadScene(scene);
        Engine.Step(3);
    }

    /// <summary>
    /// One tick is a second of game time and a frame.
    /// </summary>
    private static void Tick()
    {
        Engine.Run(1.1f);
    }

    [Fact]
    public void EachTickAddsNinetySecondsAndCallsTheActionsOfEveryIntervalItCrosses()
    {
        ClockManager clock = StartClockAt("2021-03-01T18:58:30");
        // Once the held clock has waited its second, it ticks on the frame it is let go.
        Tick();
        var fired = new List<string>();
        foreach (TimeIntervalType type in Enum.GetValues<TimeIntervalType>())
        {
            clock.AddActionClock(new ActionClockBean((now, old) => fired.Add(type + " " + now.ToString("HH:mm")), type));
        }
        clock.AddActionClock(new ActionClockBean((now, old) => fired.Add("once"), TimeIntervalType.Minute, false, true));

        clock.IsTimeStop = false;
        Engine.Step();
        Assert.Equal(new DateTime(2021, 3, 1, 19, 0, 0), clock.CurrentTime);
        Assert.Equal(new[] { "Minute 19:00", "once", "Quarter 19:00", "Hour 19:00", "Night 19:00" }, fired);

        fired.Clear();
        Tick();
        Assert.Equal(new[] { "Minute 19:01" }, fired);

        fired.Clear();
        clock.TimeSkip(11);
        Tick();
        Assert.Equal(new DateTime(2021, 3, 2, 6, 3, 0), clock.CurrentTime);
        Assert.Equal(new[] { "Minute 06:03", "Hour 06:03", "Day 06:03", "Morning 06:03" }, fired);

        fired.Clear();
        clock.IsTimeStop = true;
        Engine.Run(3);
        Assert.Equal(new DateTime(2021, 3, 2, 6, 3, 0), clock.CurrentTime);
        Assert.Empty(fired);
    }

    [Fact]
    public void ClocksRegisteredAtStartOutliveSceneChangesAndAGoneScenesClocksNeverFire()
    {
        ClockManager clock = StartClockAt("2021-03-01T22:30:00");
        Dictionary<TimeIntervalType, List<IActionClock>> clocks = clock.ActionClockListDict;
        int kept = clocks.Values.Sum(list => list.Count(c => !c.IsClearChangeScene));
        PlantFieldBean plot = Main.GreenHouseManager.plantFieldList[0];
        plot.SetNewSeed(Main.ItemManager.ItemPod.SeedBeanDict[40]);
        plot.PlantFieldState = PlantFieldState.Watering;

        foreach (SceneType scene in new[] { SceneType.West, SceneType.ClockTower, SceneType.PlayerBedRoom, SceneType.West,
                     SceneType.ClockTower, SceneType.West })
        {
            GoTo(scene);
            Assert.Equal(kept, clocks.Values.Sum(list => list.Count(c => !c.IsClearChangeScene)));
        }
        // Only the outdoor scene that is loaded watches for morning and night; the tower is gone.
        Assert.Single(clocks[TimeIntervalType.Morning]);
        Assert.Single(clocks[TimeIntervalType.Night]);
        Assert.DoesNotContain(clocks[TimeIntervalType.Hour], c => c.Action.Target is ClockTowerController);

        clock.TimeSkip(2);
        Tick();
        Assert.Equal(1, plot.GrowthDay);
        Assert.True(Main.GhostManager.ghostController.gameObject.activeSelf);
    }

    [Fact]
    public void SleepingInBedSkipsTheChosenHoursAndSaves()
    {
        ClockManager clock = StartClockAt("2021-03-01T22:00:00");
        GoTo(SceneType.PlayerBedRoom);
        // The player, just come from Login, takes no input for a second.
        Engine.Run(1.5f);
        DateTime bedTime = clock.CurrentTime;

        UnityEngine.Object.FindObjectOfType<SleepBehaviour>().SendMessage("OnClick");
        Engine.Step(2);
        BedPanelController panel = Main.UIManager.mainUIPanel.GetComponentInChildren<BedPanelController>();
        Assert.Equal(0, Time.timeScale);
        panel.transform.Find("upButton").SendMessage("OnClick");
        Assert.Equal("9 Hours", panel.transform.Find("clockTime").GetComponent<UILabel>().text);

        panel.transform.Find("sleepButton").SendMessage("OnClick");
        Engine.Run(5);
        Assert.True(panel == null);
        Assert.Equal(1, Time.timeScale);
        Assert.InRange(clock.CurrentTime - bedTime, TimeSpan.FromHours(9), TimeSpan.FromHours(9.2));
        DateTime saved = DateTime.Parse(DialogueLua.GetVariable(ClockManager.CURRENT_TIME_KEY).AsString);
        Assert.InRange(saved - bedTime, TimeSpan.FromHours(9), TimeSpan.FromHours(9.2));
    }
}
