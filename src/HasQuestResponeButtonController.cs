/*
 * When enabled, dims a dialogue response label to alpha 0.8 with no outline if it is the quest
 * response and the current NPC has no quest to give. Otherwise the label is drawn at full alpha
 * with an outline.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
public class HasQuestResponeButtonController : MonoBehaviour {

    [SerializeField]
    private UILabel label;

    private void OnEnable() {
        // The label counts as the quest response when its text matches either of the two
        // quest-label texts.
        bool isQuestLabel = label.text == "dialogue_mission" || label.text == "ภารกิจ";
        bool noQuestToGet = false;

        // With no conversant, or a conversant without an NpcController, the label stays at full
        // style.
        if (DialogueManager.CurrentConversant) {
            NpcController npcController = DialogueManager.CurrentConversant.GetComponent<NpcController>();
            if (npcController) {
                NpcBean npcBean = npcController.NpcBean;
                noQuestToGet = isQuestLabel && !npcBean.HasQuest;
            }
        }

        Color color = label.color;
        color.a = !noQuestToGet ? 1 : 0.8f;
        label.color = color;
        label.effectStyle = !noQuestToGet ? UILabel.Effect.Outline8 : UILabel.Effect.None;
    }
}
