using System;
using System.Globalization;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Builds the condition of a location entry from its parsed JSON.
/// </summary>
public static class ConditionFactory
{
    /// <summary>
    /// A part counts only when its flag is set (and, for weather and season, its value is not -1).
    /// With isQuestCondition the result is a QuestCondition wrapping those parts.
    /// </summary>
    public static ICondition Create(LocationConditionParserBean parserBean)
    {
        TimeRange timeRange = parserBean.isTimeCondition ? ParseTimeRange(parserBean.timeRange) : null;
        Weather? weather = parserBean.isWeatherCondition && parserBean.weather != -1 ? (Weather)parserBean.weather : (Weather?)null;
        Season? season = parserBean.isSeasonCondition && parserBean.season != -1 ? (Season)parserBean.season : (Season?)null;
        ICondition condition = new TimeWeatherSeasonCondition(timeRange, weather, season);

        if (parserBean.isQuestCondition)
        {
            return new QuestCondition(parserBean.questName, (QuestState)parserBean.questState, condition);
        }

        return condition;
    }

    /// <summary>
    /// "HH:mm-HH:mm", ending before its end time, for example "08:00-17:00".
    /// </summary>
    static TimeRange ParseTimeRange(string text)
    {
        string[] parts = text.Split('-');
        TimeSpan start = TimeSpan.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
        TimeSpan end = TimeSpan.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
        return new TimeRange(start, end);
    }
}
