/// <summary>
/// Matches the time of day, today's weather and the season; a part left null always matches.
/// </summary>
public class TimeWeatherSeasonCondition : ICondition
{
    private readonly TimeRange timeRange;
    private readonly Weather? weather;
    private readonly Season? season;

    public TimeWeatherSeasonCondition(TimeRange timeRange, Weather? weather, Season? season)
    {
        this.timeRange = timeRange;
        this.weather = weather;
        this.season = season;
    }

    public bool IsMatchCondition(IToCheckConditionBean toCheckConditionBean)
    {
        bool isTimeMatch = timeRange == null || timeRange.IsIn(toCheckConditionBean.Now.TimeOfDay);
        bool isWeatherMatch = weather == null || weather == toCheckConditionBean.Weather;
        bool isSeasonMatch = season == null || season == toCheckConditionBean.Season;
        return isTimeMatch && isWeatherMatch && isSeasonMatch;
    }
}
