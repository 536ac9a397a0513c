/*
 * Opens the quest log on the quest named by this object's parent when the object is clicked, and
 * pauses the game while the log is shown.
 */
using UnityEngine;

public class QuestTrackController : MonoBehaviour
{
    private UIButton trackButton;
    public QuestLogComponent questlogComponent;

    void Start ()
    {
        trackButton = GetComponent<UIButton>();
        UIEventListener.Get(gameObject).onClick = (go) =>
        {
            OpenToDo();
        };		
	}

    void OpenToDo()
    {
        Main.UIManager.generalRoot.gameObject.SetActive(false);
        Main.UIManager.questLogController.questLogPanel.Open();

        Time.timeScale = 0;

        // The parent object's name is the quest key, and a name that is not in the dictionary
        // throws KeyNotFoundException.
        var quest = Main.QuestManager.QuestPod.QuestBeanDict[transform.parent.name];
        var questLogBean = new QuestLogBean(quest.ID,quest.Name,quest.Description);
        questlogComponent.questData = questLogBean;
        Main.UIManager.questLogController.SetQuestLogView(questlogComponent);
    }
}
