/*
 * Extends the NGUI quest log window. Init wires the active and completed quest buttons and adds a
 * table reposition after the completed handler. TrackQuest selects a quest by name and marks it
 * tracked.
 */
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class QuestLogPanel : NGUIQuestLogWindow
    {
        public void Init()
        {
            EventDelegate.Add(activeQuestsButton.onClick, ClickShowActiveQuestsButton);
            EventDelegate.Add(completedQuestsButton.onClick, ClickShowCompletedQuestsButton);
            EventDelegate.Add(completedQuestsButton.onClick, () =>
            {
                questTable.Reposition();
            });
        }

        public void TrackQuest(string quest)
        {
            SelectedQuest = quest;
            ClickTrackQuest(SelectedQuest);
        }
    }
}
