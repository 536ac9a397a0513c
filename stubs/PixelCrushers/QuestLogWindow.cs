// Stand-in for PixelCrushers.DialogueSystem.QuestLogWindow: the quest log's open/close, its
// active/completed tabs, the selected quest and tracking; subclasses draw the list.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class QuestLogWindow : MonoBehaviour
    {
        /// <summary>Time stops while the window is open and runs again when it closes.</summary>
        public bool pauseWhileOpen = true;

        public bool IsOpen { get; protected set; }

        public string SelectedQuest { get; set; }

        /// <summary>True for the active tab, false for the completed (success or failure) tab.</summary>
        public bool IsShowingActiveQuests { get; protected set; } = true;

        public virtual void Open()
        {
            IsOpen = true;
            if (pauseWhileOpen)
            {
                Time.timeScale = 0;
            }
            OpenWindow();
            Refresh();
        }

        public virtual void Close()
        {
            if (pauseWhileOpen && IsOpen)
            {
                Time.timeScale = 1;
            }
            IsOpen = false;
            CloseWindow();
        }

        public virtual void ClickCloseButton()
        {
            Close();
        }

        public virtual void ClickShowActiveQuestsButton()
        {
            IsShowingActiveQuests = true;
            Refresh();
        }

        public virtual void ClickShowCompletedQuestsButton()
        {
            IsShowingActiveQuests = false;
            Refresh();
        }

        /// <summary>Turns tracking of the quest (the selected one when data is not a name) on or off.</summary>
        public virtual void ClickTrackQuest(object data)
        {
            string quest = data as string ?? SelectedQuest;
            if (string.IsNullOrEmpty(quest))
            {
                return;
            }
            QuestLog.SetQuestTracking(quest, !QuestLog.IsQuestTrackingEnabled(quest));
            Refresh();
        }

        /// <summary>The quests of the tab shown.</summary>
        protected string[] GetQuests()
        {
            return QuestLog.GetAllQuests(IsShowingActiveQuests ? QuestState.Active : QuestState.Success | QuestState.Failure);
        }

        protected virtual void OpenWindow()
        {
        }

        protected virtual void CloseWindow()
        {
        }

        protected virtual void Refresh()
        {
        }
    }
}
