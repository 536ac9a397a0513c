/*
 * Holds one quest entry's widgets and data. A click forwards the entry to the quest log controller
 * to show its details.
 */
using UnityEngine;

//add to prefab quest
public class QuestLogComponent : MonoBehaviour
{
    public UILabel questTitle;
    public UILabel description;
    public UIButton trackButton;
    public QuestLogBean questData;

    public void OnClick()
    {
        Main.UIManager.questLogController.SetQuestLogView(this);
    }
}
