/*
 * Shows an indicator particle over an NPC when talk range is entered and hides them all on
 * leaving. For NPCs that are both contacted and friends, EnableTalk shows a quest marker when a
 * quest is assigned, otherwise an emoticon whose material follows friend points. Other NPCs get a
 * talk bubble. Following NPCs show only the dog's quest marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcTalkDistance : MonoBehaviour
{
    [SerializeField]
    private GameObject talkParticle;
    [SerializeField]
    private GameObject friendParticle;
    [SerializeField]
    private GameObject questParticle;
    [SerializeField]
    private ParticleSystemRenderer emoticonParticle;

    [SerializeField]
    private List<Material> emoticonMaterials;
    /// <summary>
    /// Cached so SetMaterialEmo skips reassigning the same material.
    /// </summary>
    private Material currentEmoticonMaterial;

    private NpcBean npcBean;

    private void Start()
    {
        npcBean = GetComponent<NpcController>().NpcBean;
    }

    public void EnableTalk()
    {
        // Nothing shows for NPCs flagged IsNone, or before Start has fetched the bean.
        if (npcBean == null || npcBean.IsNone)
            return;

        if (npcBean.IsFollow)
        {
            if (npcBean.Name == "dog")
                ShowQuestParticle();
            return;
        }

        ShowParticle();
    }

    private void ShowParticle()
    {
        if (npcBean.IsContact && npcBean.IsFriend)
        {
            var isActive = ShowQuestParticle();
            if (!isActive)
                ShowEmoParticle();
        }
        else
        {
            ShowTalkParticle();
        }
    }

    private bool ShowQuestParticle()
    {
        var isActive = npcBean.HasQuest && npcBean.AssignQuestName.IsNotNullOrEmpty();
        if (isActive)
            questParticle.SetActive(true);
        return isActive;
    }

    private void ShowTalkParticle()
    {
        talkParticle.SetActive(true);
    }

    private void ShowEmoParticle()
    {
        // Points map to materials 5 (80 or more), 4 (40–79), 3 (1–39), 0 (-40 or less), 1 (-39 to
        // -20) and 2 (-19 to 0); for example, 50 picks 4 and -25 picks 1, so the list needs at
        // least six entries.
        if (npcBean.FriendPoint >= 80)
            SetMaterialEmo(emoticonMaterials[5]);
        else if (npcBean.FriendPoint >= 40)
            SetMaterialEmo(emoticonMaterials[4]);
        else if (npcBean.FriendPoint >= 1)
            SetMaterialEmo(emoticonMaterials[3]);
        else if (npcBean.FriendPoint <= -40)
            SetMaterialEmo(emoticonMaterials[0]);
        else if (npcBean.FriendPoint <= -20)
            SetMaterialEmo(emoticonMaterials[1]);
        else if (npcBean.FriendPoint <= 0)
            SetMaterialEmo(emoticonMaterials[2]);
        friendParticle.SetActive(true);
    }

    public void DisableTalk()
    {
        // All three are hidden, whichever one was shown.
        friendParticle.SetActive(false);
        talkParticle.SetActive(false);
        questParticle.SetActive(false);
    }

    public void SetMaterialEmo(Material mat)
    {
        if (mat == currentEmoticonMaterial)
            return;
        emoticonParticle.material = currentEmoticonMaterial = mat;
    }
}
