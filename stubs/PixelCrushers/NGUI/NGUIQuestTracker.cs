// Stand-in for PixelCrushers.DialogueSystem.NGUI.NGUIQuestTracker (and its track template): a copy
// of the template, named after the quest, under the container for each active tracked quest.
using System.Collections.Generic;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.NGUI
{
    public class NGUIQuestTracker : MonoBehaviour
    {
        public Transform container;
        /// <summary>Kept inactive; copied once per tracked quest.</summary>
        public NGUIQuestTrackTemplate questTrackTemplate;

        private readonly List<GameObject> instances = new List<GameObject>();

        private void Start()
        {
            UpdateTracker();
        }

        private void OnQuestTrackingEnabled(string questName)
        {
            UpdateTracker();
        }

        private void OnQuestTrackingDisabled(string questName)
        {
            UpdateTracker();
        }

        public virtual void UpdateTracker()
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
            if (questTrackTemplate == null)
            {
                return;
            }
            questTrackTemplate.gameObject.SetActive(false);
            foreach (string quest in QuestLog.GetAllQuests(QuestState.Active))
            {
                if (!QuestLog.IsQuestTrackingEnabled(quest))
                {
                    continue;
                }
                // Each copy gets only a title and a description. The Dialogue System's tracker can
                // also list each quest's entries.
                GameObject copy = Instantiate(questTrackTemplate.gameObject, container != null ? container : transform);
                copy.name = quest;
                NGUIQuestTrackTemplate template = copy.GetComponent<NGUIQuestTrackTemplate>();
                if (template.heading != null)
                {
                    template.heading.text = DialogueManager.GetLocalizedText(QuestLog.GetQuestTitle(quest));
                }
                if (template.description != null)
                {
                    template.description.text = DialogueManager.GetLocalizedText(QuestLog.GetQuestDescription(quest));
                }
                copy.SetActive(true);
                instances.Add(copy);
            }
        }
    }

    public class NGUIQuestTrackTemplate : MonoBehaviour
    {
        public UILabel heading;
        public UILabel description;
    }
}
