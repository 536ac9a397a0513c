/*
 * Shows one quest's details in a panel that opens by tweening its vertical scale from 0 to 1. Init
 * stores the quest data and fills in the description and track button. Clear empties them and
 * collapses the panel again.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class QuestLogDetailController : MonoBehaviour
{
    public UILabel description;
    public UIButton trackButton;

    private QuestLogComponent data;

    private void Start()
    {
        // A y scale of 0 keeps the panel hidden until Init runs.
        MinimizeScale();
    }

    public void Init(QuestLogComponent questLogData)
    {
        MinimizeScale();
        TweenScale tweenScale = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        tweenScale.method = UITweener.Method.EaseOut;

        data = questLogData;
        InitDescriptionLabel();
        InitTrackButton();
    }

    public void Clear()
    {
        data = null;
        description.text = string.Empty;
        // A no-op handler replaces the track action, so a click after Clear does nothing.
        EventDelegate.Set(trackButton.onClick, () => { } );
        description.gameObject.SetActive(false);
        MinimizeScale();
    }

    private void InitDescriptionLabel()
    {
        description.gameObject.SetActive(true);

        var desc = data.questData.description;
        // An empty or null description shows as empty text and is not looked up.
        description.text = !desc.IsNotNullOrEmpty()
                               ? string.Empty
                               : DialogueManager.GetLocalizedText(desc);
    }

    private void MinimizeScale()
    {
        transform.localScale = new Vector3(1, 0, 1);
    }

    private void InitTrackButton()
    {
        var questStatus = DialogueLua.GetQuestField(data.questData.name, "State");
        // A completed quest, whose State is "success", hides the track button.
        var isQuestCompleted = questStatus.AsString == "success";
        trackButton.gameObject.SetActive(!isQuestCompleted);
        EventDelegate.Set(trackButton.onClick, ClickTrackButton);
    }

    private void ClickTrackButton()
    {
        // Marks the quest as tracked, closes the log and its panel, then refreshes the tracker so
        // it shows this quest.
        Main.UIManager.questLogController.SetTrackQuest(data.questData);

        Main.UIManager.questLogController.questLogPanel.TrackQuest(data.questData.name);

        Main.UIManager.questLogController.CloseQuestLog();
        Main.UIManager.questLogController.questLogPanel.ClickCloseButton();

        Main.UIManager.questLogController.UpdateTracker();
    }
}
