/*
 * Fills one quest entry in the quest list. At Start it reads the label text as the quest name and
 * looks up the quest's npc field in Dialogue System Lua. It then sets the NPC portrait, and when a
 * matching actor exists it builds a QuestLogBean, hands it to the sibling QuestLogComponent and
 * picks the header sprite. The labels are used as lookup keys before they are replaced with
 * localized text, so localization has to run last.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

//add to prefab QuestField
public class JallalixQuestTemplate : MonoBehaviour
{
    public UILabel questNameLabel;
    public UILabel questDescLabel;
    public UI2DSprite npcIcon;
    public UI2DSprite questHeader;
    public Sprite normalHeader;
    public Sprite trackedHeader;

    public QuestLogBean questData;
    public QuestLogComponent questComponet;
    public GameObject spriteDailyQuest;

    QuestBean quest = null;

    private void Start()
    {
        //icon
        var npcField = DialogueLua.GetQuestField(questNameLabel.text, "npc");
        // The npc field holds an actor id. Find returns null when no actor in the master database
        // has that id, and then the fallback portrait is used.
        var id = npcField.AsInt;
        var actor = DialogueManager.MasterDatabase.actors.Find(npc => npc.id == id);
        if (actor.IsNotNull())
        {
            var npcName = actor.Name;
            npcIcon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName("portrait_" + npcName.ToLower());
            //header
            quest = Main.QuestManager.QuestPod.QuestBeanDict[questNameLabel.text];
            questData = new QuestLogBean(quest.ID, quest.Name, quest.Description);
            questComponet.questData = questData;
            SetHeader();
        }
        else
        {
            npcIcon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName("portrait_none");
        }

        if (quest != null)
        {
            var isDaily = quest.QuestType == QuestType.Daily;
            spriteDailyQuest.SetActive(isDaily);
        }
        else
        {
            spriteDailyQuest.SetActive(false);
        }
    
        //localize
        SetLocalizeToLabel();
    }

    /// <summary>
    /// Picks the tracked header for quests in the controller's tracked list. A tracked quest that
    /// has already reached Success is removed from that list here, so it shows the normal header
    /// and stops counting as tracked.
    /// </summary>
    void SetHeader()
    {
        if (questData.IsNotNull())
        {
            var qlc = Main.UIManager.questLogController;
            var isTrack = qlc.IsQuestTracked(questData);
            if (isTrack && quest.QuestState == QuestState.Success)
            {
                QuestLogBean trackedQuestLog = qlc.trackedQuest.Find(x => x.id == questData.id);
                qlc.trackedQuest.Remove(trackedQuestLog) ;
                isTrack = false;
            }
            questHeader.sprite2D = isTrack ? trackedHeader : normalHeader;
            //description
            GetComponent<PixelCrushers.DialogueSystem.NGUI.NGUIQuestTemplate>().description.text = questData.description;
        }
    }

    void SetLocalizeToLabel()
    {
        // This overwrites the keys in place, so it must stay after every lookup in Start. Empty
        // labels stay empty and are not sent for lookup.
        questNameLabel.text = questNameLabel.text != string.Empty ? DialogueManager.GetLocalizedText(questNameLabel.text) : string.Empty;
        questDescLabel.text = questDescLabel.text != string.Empty ? DialogueManager.GetLocalizedText(questDescLabel.text) : string.Empty;
    }
}
