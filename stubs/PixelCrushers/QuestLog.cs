// Stand-in for PixelCrushers.DialogueSystem.QuestLog: quest states and tracking kept in the Lua
// Quest table (the "State" and "Track" fields), and the quest functions of conversation scripts.
using System;
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public static class QuestLog
    {
        public static string StateToString(QuestState state)
        {
            switch (state)
            {
                case QuestState.Active: return "active";
                case QuestState.Success: return "success";
                case QuestState.Failure: return "failure";
                case QuestState.Abandoned: return "abandoned";
                default: return "unassigned";
            }
        }

        public static QuestState StringToState(string s)
        {
            switch ((s ?? string.Empty).ToLowerInvariant())
            {
                case "active": return QuestState.Active;
                case "success": case "done": return QuestState.Success;
                case "failure": return QuestState.Failure;
                case "abandoned": return QuestState.Abandoned;
                default: return QuestState.Unassigned;
            }
        }

        public static string CurrentQuestState(string questName)
        {
            Lua.Result state = DialogueLua.GetQuestField(questName, "State");
            return state.HasReturnValue ? state.AsString : "unassigned";
        }

        public static QuestState GetQuestState(string questName) => StringToState(CurrentQuestState(questName));

        public static void SetQuestState(string questName, QuestState state) => SetQuestState(questName, StateToString(state));

        /// <summary>Sets the state, tells the Dialogue Manager's object (OnQuestStateChange) and refreshes the trackers.</summary>
        public static void SetQuestState(string questName, string state)
        {
            DialogueLua.SetQuestField(questName, "State", StateToString(StringToState(state)));
            DialogueSystemController instance = DialogueManager.Instance;
            if (instance != null)
            {
                instance.BroadcastMessage("OnQuestStateChange", questName, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
            DialogueManager.SendUpdateTracker();
        }

        public static bool IsQuestActive(string questName) => GetQuestState(questName) == QuestState.Active;

        public static bool IsQuestInStateMask(string questName, QuestState stateMask) => (GetQuestState(questName) & stateMask) != 0;

        /// <summary>Names of the quests (database items whose "Is Item" is false) in any of the states, sorted by name.</summary>
        public static string[] GetAllQuests(QuestState flags = QuestState.Active, bool sortByName = true)
        {
            var quests = new List<string>();
            DialogueDatabase database = DialogueManager.MasterDatabase;
            if (database != null)
            {
                foreach (Item item in database.items)
                {
                    if (!item.IsItem && IsQuestInStateMask(item.Name, flags))
                    {
                        quests.Add(item.Name);
                    }
                }
            }
            if (sortByName)
            {
                quests.Sort(StringComparer.Ordinal);
            }
            return quests.ToArray();
        }

        public static bool IsQuestTrackingEnabled(string questName) => DialogueLua.GetQuestField(questName, "Track").AsBool;

        /// <summary>Sets the "Track" field and tells the Dialogue Manager's object (OnQuestTrackingEnabled/Disabled), whose tracker redraws.</summary>
        public static void SetQuestTracking(string questName, bool value)
        {
            DialogueLua.SetQuestField(questName, "Track", value);
            DialogueSystemController instance = DialogueManager.Instance;
            if (instance != null)
            {
                instance.BroadcastMessage(value ? "OnQuestTrackingEnabled" : "OnQuestTrackingDisabled", questName,
                    UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>The quest's "Display Name" field, else its name.</summary>
        public static string GetQuestTitle(string questName)
        {
            Lua.Result title = DialogueLua.GetQuestField(questName, "Display Name");
            return title.HasReturnValue && title.AsString.Length > 0 ? title.AsString : questName;
        }

        /// <summary>The description for the quest's state: "Success Description"/"Failure Description" when set, else "Description".</summary>
        public static string GetQuestDescription(string questName)
        {
            QuestState state = GetQuestState(questName);
            string field = state == QuestState.Success ? "Success Description" : state == QuestState.Failure ? "Failure Description" : null;
            if (field != null)
            {
                Lua.Result special = DialogueLua.GetQuestField(questName, field);
                if (special.HasReturnValue && special.AsString.Length > 0)
                {
                    return special.AsString;
                }
            }
            Lua.Result description = DialogueLua.GetQuestField(questName, "Description");
            return description.HasReturnValue ? description.AsString : string.Empty;
        }

        /// <summary>CurrentQuestState(quest) and SetQuestState(quest, state) for conversation scripts.</summary>
        internal static void RegisterLuaFunctions(Script script)
        {
            // Only these two functions are registered here. The Dialogue System also gives scripts
            // the quest entry functions, such as CurrentQuestEntryState and SetQuestEntryState.
            script.Globals["CurrentQuestState"] = (Func<string, string>)CurrentQuestState;
            script.Globals["SetQuestState"] = (Action<string, string>)((quest, state) => SetQuestState(quest, state));
        }
    }
}
