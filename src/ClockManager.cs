/*
 * Runs an in-game clock that starts after main setup finishes. It loads the saved time from a
 * dialogue Lua variable and advances it by 90 game seconds for every real second the clock is not
 * stopped. After each advance it compares the new time with the previous tick's time. It then
 * fires registered IActionClock callbacks grouped by interval: minute, quarter hour, hour, day,
 * and the switches into day and night. On a day change it recomputes season and weather before the
 * day callbacks. WeatherManager must be assigned before setup, since UpdateToday calls it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClockManager : MonoBehaviour
{
    #region 宣告

    public const string CURRENT_TIME_KEY = "currentTime";
    /// <summary>
    /// One tick adds 90 seconds, so each tick moves 1.5 game minutes. For example, 10:00:00 becomes
    /// 10:01:30 and then 10:03:00.
    /// </summary>
    public const double TIME_PER_SEC = 90;
    #endregion
    #region field

    bool isFinishSetup;
    public WeatherManager WeatherManager { get; set; }
    public DateTime CurrentTime { get; set; }
    public DateTime OldTime { get; private set; }
    public Dictionary<TimeIntervalType, List<IActionClock>> ActionClockListDict { get; private set; }
    public bool IsTimeStop { get; set; }

    public Season CurrentSeason { get; private set; }
    public Weather TodayWeather { get; private set; }
    Coroutine tickRoutine;

    /// <summary>
    /// True while the current time of day lies in MirynConstants.RANGE_OF_DAY_NIGHT.
    /// </summary>
    public bool IsDay => MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(CurrentTime.TimeOfDay);

    #endregion

    #region static

    public static Season GetCurrentSeason(DateTime dateTime)
    {
        // Months 1 to 12 map to 1, 2, 3, 0, 1, 2, 3, 0, 1, 2, 3, 0 before the cast. March gives 3
        // and April gives 0.
        int seasonIndex = dateTime.Month % 4;
        return (Season)seasonIndex;
    }

    public static bool IsChangeMinute(DateTime currentTime, DateTime oldTime)
    {
        return !(currentTime.Minute == oldTime.Minute);
    }

    public static bool IsChangeQuarter(DateTime currentTime, DateTime oldTime)
    {
        // The new minute must differ from the old one and be divisible by 15. With 1.5-minute
        // steps a tick from 10:13:30 to 10:15:00 fires, but one from 10:14:45 to 10:16:15 does
        // not.
        return IsChangeMinute(currentTime, oldTime) && currentTime.Minute % 15 == 0;
    }

    public static bool IsChangeHour(DateTime currentTime, DateTime oldTime)
    {
        // Only the hour field is compared, so a jump of exactly 24 hours raises no hour change.
        // IsChangeDay likewise compares only the day of the month.
        return !(currentTime.Hour == oldTime.Hour);
    }

    public static bool IsChangeDay(DateTime currentTime, DateTime oldTime)
    {
        return !(currentTime.Day == oldTime.Day);
    }

    public static bool IsChangeToMorning(DateTime currentTime, DateTime oldTime)
    {
        var isCurrentTimeIsDay = MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(currentTime.TimeOfDay);
        var isOldTimeNotDay = !MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(oldTime.TimeOfDay);
        return isCurrentTimeIsDay && isOldTimeNotDay;
    }

    public static bool IsChangeToNight(DateTime currentTime, DateTime oldTime)
    {
        var isCurrentTimeIsNotDay = !MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(currentTime.TimeOfDay);
        var isOldTimeIsDay = MirynConstants.RANGE_OF_DAY_NIGHT.IsIn(oldTime.TimeOfDay);
        return isCurrentTimeIsNotDay && isOldTimeIsDay;
    }
    #endregion

    #region Unity

    private void Awake()
    {
        InitActionClockListDict();
        // Setup waits for the global setup signal, while the interval lists exist from Awake, so
        // clocks can be registered earlier.
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            Setup();
        });
    }

    #endregion


    #region public

    public UniRx.IObservable<Unit> WaitSetFinishObsevable()
    {
        // Polls isFinishSetup once per frame through a MonoBehaviour coroutine and completes when
        // Setup sets it.
        return Observable.FromCoroutine(() => WaitSetupFinish());
    }
    private IEnumerator WaitSetupFinish()
    {
        while (!isFinishSetup)
        {
            yield return null;
        }
    }

    private void Setup()
    {
        // StartCoroutine runs the routine up to its first yield at once. The first tick and its
        // callbacks therefore run before UpdateToday and before isFinishSetup is set.
        LoadCurrentTime();
        BeginTick();
        UpdateToday();

        isFinishSetup = true;
    }

    public void TimeSkip(double hour)
    {
        // Skips only move CurrentTime. The next tick compares against the unchanged OldTime and
        // fires each matching interval once for the whole jump, so an eight-hour skip raises one
        // hour event.
        CurrentTime = CurrentTime.AddHours(hour);
    }
    public void TimeSkipMin(double min)
    {
        CurrentTime = CurrentTime.AddMinutes(min);
    }
    public void InitActionClockListDict()
    {
        // Creates one empty list per enum value, so Add, Remove and Call always find their key.
        ActionClockListDict = EnumUtil.GetListOfEnum<TimeIntervalType>().ToDictionary(
                timeIntervalType => timeIntervalType,
                timeIntervalType => new List<IActionClock>()
            );
    }

    public void AddActionClock(IActionClock actionClock)
    {
        ActionClockListDict[actionClock.TimeIntervalType].Add(actionClock);
    }

    public void RemoveActionClock(IActionClock actionClock)
    {
        ActionClockListDict[actionClock.TimeIntervalType].Remove(actionClock);
    }

    public void ClearChangeSceneAction()
    {
        // Drops the clocks flagged IsClearChangeScene from every interval list.
        ActionClockListDict.Values.ToList().ForEach(list => list.RemoveAll(actionClock => actionClock.IsClearChangeScene));
    }

    public void UpdateCurrentTime()
    {
        CurrentTime = CurrentTime.AddSeconds(TIME_PER_SEC);
    }

    public void UpdateOldTime()
    {
        OldTime = CurrentTime;
    }

    public void CallMinuteActions(DateTime currentTime, DateTime oldTime)
    {
        CallActionByTimeIntervalType(currentTime, oldTime, TimeIntervalType.Minute);
    }
    public void CallQuarterActions(DateTime currentTime, DateTime oldTime)
    {
        CallActionByTimeIntervalType(currentTime, oldTime, TimeIntervalType.Quarter);
    }

    public void CallHourActions(DateTime currentTime, DateTime oldTime)
    {
        CallActionByTimeIntervalType(currentTime, oldTime, TimeIntervalType.Hour);
    }

    public void CallDayActions(DateTime currentTime, DateTime oldTime)
    {
        CallActionByTimeIntervalType(currentTime, oldTime, TimeIntervalType.Day);
    }

    public void CallMorningActions(DateTime currentTime, DateTime oldTime)
    {
        CallActionByTimeIntervalType(currentTime, oldTime, TimeIntervalType.Morning);
    }

    public void CallNightActions(DateTime currentTime, DateTime oldTime)
    {
        CallActionByTimeIntervalType(currentTime, oldTime, TimeIntervalType.Night);
    }

    public void CallActionByTimeIntervalType(DateTime currentTime, DateTime oldTime, TimeIntervalType timeIntervalType)
    {
        var actionClockList = ActionClockListDict[timeIntervalType];
        // Callbacks run over a copy, so an action that adds or removes clocks does not alter the
        // list being enumerated.
        var actionClockListCopy = new List<IActionClock>(actionClockList);

        actionClockListCopy.ForEach(actionClock => actionClock.Action(currentTime, oldTime));
        // RemoveAll works on the live list, so any IsOnce clock in it is dropped. That includes
        // one that a callback added during this pass.
        actionClockList.RemoveAll(actionClock => actionClock.IsOnce);
    }
    #endregion

    #region private

    private void LoadCurrentTime()
    {
        var strTime = DialogueLua.GetVariable(CURRENT_TIME_KEY).AsString;
        // If parsing fails, time keeps its default of DateTime.MinValue.
        DateTime.TryParse(strTime, out var time);
        CurrentTime = time;
        // Matching OldTime to the loaded time keeps the first tick from treating the load itself
        // as a change.
        OldTime = CurrentTime;
    }

    private void BeginTick()
    {
        // Stopping any running routine ensures only one tick loop advances the clock.
        if (tickRoutine.IsNotNull()) { StopCoroutine(tickRoutine); }
        tickRoutine = StartCoroutine(RunTimeTick());
    }

    private IEnumerator RunTimeTick()
    {
        while (true)
        {
            // While stopped, the loop just yields each frame. After a tick it waits one second and
            // then one more frame.
            if (!IsTimeStop)
            {
                UpdateCurrentTime();
                CheckIsChangeMinuteAndCallMinuteActions();
                CheckIsChangeQuarterAndCallQuarterActions();
                CheckIsChangeHourAndCallHourActions();
                CheckIsChangeDayAndCallDayActions();
                CheckIsChangeToMorningAndCallMorningActions();
                CheckIsChangeToNightAndCallNightActions();
                // OldTime is updated only after every check, so all checks in a tick compare the
                // same pair of times.
                UpdateOldTime();
                yield return new WaitForSeconds(1);
            }
            yield return null;
        }
    }

    private void CheckIsChangeMinuteAndCallMinuteActions()
    {
        var isChangeMinute = IsChangeMinute(CurrentTime, OldTime);
        if (isChangeMinute) { CallMinuteActions(CurrentTime, OldTime); }
    }

    private void CheckIsChangeQuarterAndCallQuarterActions()
    {
        var isChangeQuarter = IsChangeQuarter(CurrentTime, OldTime);
        if (isChangeQuarter) { CallQuarterActions(CurrentTime, OldTime); }
    }

    private void CheckIsChangeHourAndCallHourActions()
    {
        var isChangeHour = IsChangeHour(CurrentTime, OldTime);
        if (isChangeHour) { CallHourActions(CurrentTime, OldTime); }
    }

    private void CheckIsChangeDayAndCallDayActions()
    {
        var isChangeDay = IsChangeDay(CurrentTime, OldTime);
        if (isChangeDay)
        {
            // Season and weather update before the day callbacks, so they see the new day's
            // values.
            UpdateToday();
            CallDayActions(CurrentTime, OldTime);
        }
    }

    private void CheckIsChangeToMorningAndCallMorningActions()
    {
        var isChangeToMorning = IsChangeToMorning(CurrentTime, OldTime);
        if (isChangeToMorning) { CallMorningActions(CurrentTime, OldTime); }
    }

    private void CheckIsChangeToNightAndCallNightActions()
    {
        var isChangeToNight = IsChangeToNight(CurrentTime, OldTime);
        if (isChangeToNight) { CallNightActions(CurrentTime, OldTime); }
    }

    private void UpdateToday()
    {
        CurrentSeason = GetCurrentSeason(CurrentTime);
        TodayWeather = WeatherManager.GetWeather(CurrentSeason);
    }

    #endregion
}
