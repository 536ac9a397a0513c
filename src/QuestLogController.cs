/*
 * Manages the quest log panel and the list of tracked quests. At Start it rebuilds the tracked
 * list, initializes the panel and wires the close button. Quest entries read the list through
 * IsQuestTracked, and both they and SetTrackQuest change it. Quests are compared by id.
 */
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class QuestLogController : MonoBehaviour
{
    public PixelCrushers.DialogueSystem.NGUI.QuestLogPanel questLogPanel;
    public QuestLogDetailController detailController;
    public UIButton closeButton;
    public List<QuestLogBean> trackedQuest;

    // Start is called before the first frame update
    void Start()
    {
        UpdateTracker();
        questLogPanel.Init();
        EventDelegate.Set(closeButton.onClick, CloseQuestLog);
    }
    public void CloseQuestLog()
    {
        Main.UIManager.SetActiveGeneralRoot(true);
        detailController.Clear();
        questLogPanel.ClickCloseButton();
    }
    public void UpdateTracker()
    {
        // The list is rebuilt from scratch each time and holds only quests that are active and
        // have tracking enabled.
        trackedQuest = new List<QuestLogBean>();
        var questNameArr = QuestLog.GetAllQuests();
        foreach (var name in questNameArr)
        {
            if (QuestLog.IsQuestActive(name) && QuestLog.IsQuestTrackingEnabled(name))
            {
                // The indexer throws if a tracked quest name is missing from QuestBeanDict.
                var quest = Main.QuestManager.QuestPod.QuestBeanDict[name];
                trackedQuest.Add(new QuestLogBean(quest.ID, quest.Name, quest.Description));
            }
        }
    }
    public void SetQuestLogView(QuestLogComponent questLogComponent)
    {
        if (questLogComponent.questData.IsNotNull())
        {
            detailController.Init(questLogComponent);
        }
    }

    public void SetTrackQuest(QuestLogBean quest)
    {
        // Adds without checking for duplicates. IsQuestTracked still answers correctly because it
        // uses Any.
        trackedQuest.Add(quest);
    }

    public bool IsQuestTracked(QuestLogBean quest)
    {
        var isTrack = false;
        // Returns false for a null or empty list or a null quest.
        if (trackedQuest.IsNotNullOrEmpty() && quest.IsNotNull())
        {
            isTrack = trackedQuest.Any(x => x.id == quest.id);
        }
        return isTrack;
    }
}
