/*
 * Holds the quest pod that SetQuestPod assigns, for other code to read.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour
{
    public QuestPod QuestPod { get; private set; }
    
    public void SetQuestPod(QuestPod questPod)
    {
        QuestPod = questPod;
    }
}
