using PixelCrushers.DialogueSystem;

/// <summary>
/// Holds while a quest is in a given state; the location entry then also needs its time, weather
/// and season parts to match.
/// </summary>
public class QuestCondition : ICondition
{
    private readonly string questName;
    private readonly QuestState questState;
    private readonly ICondition timeWeatherSeasonCondition;

    public QuestCondition(string questName, QuestState questState, ICondition timeWeatherSeasonCondition)
    {
        this.questName = questName;
        this.questState = questState;
        this.timeWeatherSeasonCondition = timeWeatherSeasonCondition;
    }

    public bool IsMatchCondition(IToCheckConditionBean toCheckConditionBean)
    {
        return IsQuestMatchCondition() && timeWeatherSeasonCondition.IsMatchCondition(toCheckConditionBean);
    }

    /// <summary>
    /// True when the quest's current state in the quest log equals the wanted state.
    /// </summary>
    public bool IsQuestMatchCondition()
    {
        return QuestLog.GetQuestState(questName) == questState;
    }
}
