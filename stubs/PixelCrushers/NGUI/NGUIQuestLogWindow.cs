// Stand-in for PixelCrushers.DialogueSystem.NGUI.NGUIQuestLogWindow: the quest log on NGUI, one
// copy of the quest template per quest of the tab, laid out by the table.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIQuestLogWindow : QuestLogWindow
    {
        /// <summary>Shown while the window is open.</summary>
        public GameObject mainPanel;
        public UIButton activeQuestsButton;
        public UIButton completedQuestsButton;
        public UITable questTable;
        /// <summary>Kept inactive; copied under the table once per quest.</summary>
        public NGUIQuestTemplate questTemplate;

        private readonly List<GameObject> instances = new List<GameObject>();

        protected virtual void Awake()
        {
            if (questTemplate != null)
            {
                questTemplate.gameObject.SetActive(false);
            }
            if (mainPanel != null)
            {
                mainPanel.SetActive(false);
            }
        }

        protected override void OpenWindow()
        {
            if (mainPanel != null)
            {
                mainPanel.SetActive(true);
            }
        }

        protected override void CloseWindow()
        {
            if (mainPanel != null)
            {
                mainPanel.SetActive(false);
            }
        }

        protected override void Refresh()
        {
            foreach (GameObject instance in instances)
            {
                if (instance != null)
                {
                    instance.SetActive(false);
                    Destroy(instance);
                }
            }
            instances.Clear();
            if (questTemplate == null || questTable == null)
            {
                return;
            }
            foreach (string quest in GetQuests())
            {
                GameObject copy = Instantiate(questTemplate.gameObject, questTable.transform);
                copy.name = quest;
                NGUIQuestTemplate template = copy.GetComponent<NGUIQuestTemplate>();
                if (template.heading != null)
                {
                    template.heading.text = quest;
                }
                if (template.description != null)
                {
                    template.description.text = QuestLog.GetQuestDescription(quest);
                }
                copy.SetActive(true);
                instances.Add(copy);
            }
            questTable.Reposition();
        }
    }
}
