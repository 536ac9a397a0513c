using System;
using System.Collections.Generic;
using System.Globalization;
using PixelCrushers.DialogueSystem;

/// <summary>
/// A quest from the dialogue database. Its state and start time live in the Dialogue System's Lua
/// quest table, so they are saved with the game and seen by the quest log.
/// </summary>
public class QuestBean
{
    /// <summary>
    /// Lua quest field holding the start time, written in the round-trip ("o") format.
    /// </summary>
    private const string TIME_STAMP_KEY = "timeStamp";

    /// <summary>
    /// Game hours the quest may take after it starts; 0 or less means no limit.
    /// </summary>
    private readonly int timeLimitHour;

    public QuestBean(int id, string name, string description, QuestType questType, int npcID, int friendPointCondition, int timeLimitHour, List<RequireKeyItemToClearBean> requireKeyItemToClearList)
    {
        ID = id;
        Name = name;
        Description = description;
        QuestType = questType;
        NpcID = npcID;
        FriendPointCondition = friendPointCondition;
        this.timeLimitHour = timeLimitHour;
        RequireKeyItemToClearList = requireKeyItemToClearList;
    }

    public int ID { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public QuestType QuestType { get; private set; }

    /// <summary>
    /// Actor ID of the NPC who gives the quest (the quest's "npc" field).
    /// </summary>
    public int NpcID { get; private set; }

    /// <summary>
    /// Friend points the NPC needs before the quest is offered.
    /// </summary>
    public int FriendPointCondition { get; private set; }

    /// <summary>
    /// Key items and amounts whose Lua counters are reset when the quest ends.
    /// </summary>
    public List<RequireKeyItemToClearBean> RequireKeyItemToClearList { get; private set; }

    /// <summary>
    /// Null when no NPC in the NPC pod has NpcID.
    /// </summary>
    public NpcBean NpcBean
    {
        get { return Main.NpcManager.NpcPod.NpcBeanList.Find(npcBean => npcBean.ID == NpcID); }
    }

    public QuestState QuestState
    {
        get { return QuestLog.GetQuestState(Name); }
        set { QuestLog.SetQuestState(Name, value); }
    }

    /// <summary>
    /// Reads DateTime.MinValue until the quest has started.
    /// </summary>
    public DateTime QuestTimeStamp
    {
        get
        {
            var text = DialogueLua.GetQuestField(Name, TIME_STAMP_KEY).AsString;
            var isParse = DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var result);
            return isParse ? result : DateTime.MinValue;
        }
        set
        {
            DialogueLua.SetQuestField(Name, TIME_STAMP_KEY, value.ToString("o", CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// True while the clock is within the time limit counted from QuestTimeStamp, inclusive, or
    /// always when the quest has no limit.
    /// </summary>
    public bool IsQuestInTime
    {
        get { return timeLimitHour <= 0 || Main.ClockManager.CurrentTime <= QuestTimeStamp.AddHours(timeLimitHour); }
    }
}
