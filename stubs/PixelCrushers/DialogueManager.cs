// Stand-in for PixelCrushers.DialogueSystem.DialogueManager: static access to the one Dialogue
// Manager (DialogueSystemController) and the state shared with it (database, observers, language).
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        private static DialogueSystemController instance;
        internal static readonly List<LuaWatchItem> LuaObservers = new List<LuaWatchItem>();

        /// <summary>The Dialogue Manager: the live controller, found (and its database loaded) on first use.</summary>
        public static DialogueSystemController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Object.FindObjectOfType<DialogueSystemController>();
                    if (instance != null)
                    {
                        instance.LoadDatabase();
                    }
                }
                return instance;
            }
        }

        /// <summary>The Dialogue Manager as last set, without a lookup (null when none).</summary>
        internal static DialogueSystemController RawInstance
        {
            get { return instance; }
            set { instance = value; }
        }

        public static DialogueDatabase MasterDatabase => Instance != null ? Instance.MasterDatabase : null;

        public static bool IsConversationActive => Instance != null && Instance.IsConversationActive;

        public static Transform CurrentConversant => Instance != null ? Instance.CurrentConversant : null;

        public static void StartConversation(string title, Transform actor = null, Transform conversant = null)
        {
            if (Instance != null)
            {
                Instance.StartConversation(title, actor, conversant);
            }
        }

        public static void SetLanguage(string language)
        {
            Localization.Language = language;
        }

        /// <summary>The key's text in the current language from the Dialogue Manager's localized text table, else the key itself.</summary>
        public static string GetLocalizedText(string s)
        {
            LocalizedTextTable table = Instance != null ? Instance.localizedTextTable : null;
            string text = table != null ? table.GetText(s, Localization.Language) : null;
            return string.IsNullOrEmpty(text) ? s : text;
        }

        public static void AddLuaObserver(string luaExpression, LuaWatchFrequency frequency, LuaChangedDelegate luaChangedHandler)
        {
            LuaObservers.Add(new LuaWatchItem(luaExpression, frequency, luaChangedHandler));
        }

        internal static void CheckLuaObservers(LuaWatchFrequency frequency)
        {
            foreach (LuaWatchItem item in LuaObservers.ToArray())
            {
                if (item.frequency == frequency)
                {
                    item.Check();
                }
            }
        }

        /// <summary>Asks the quest trackers (UpdateTracker, broadcast from the Dialogue Manager's object) to redraw.</summary>
        public static void SendUpdateTracker()
        {
            if (Instance != null)
            {
                Instance.BroadcastMessage("UpdateTracker", SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Clean state for a new run: forgets the Dialogue Manager, its conversation and the observers,
        /// and drops the Lua environment (tables and registered functions). Also done when the
        /// Dialogue Manager is destroyed.
        /// </summary>
        public static void ResetAll()
        {
            instance = null;
            LuaObservers.Clear();
            Localization.Language = "";
            Lua.Reset();
        }
    }
}
