/*
 * Turns NPC talk indicators on when an NPC collider enters this trigger and off when it leaves,
 * but only while no dialogue conversation is active. Colliders without an NpcTalkDistance are
 * ignored.
 */
using UnityEngine;

public class NpcTalkTrigger : MonoBehaviour
{
    private void OnTriggerEnter(Collider col)
    {
        if (!Main.DialogueSystemController.IsConversationActive)
        {
            var npcTalkDistance = col.GetComponent<NpcTalkDistance>();
            if (npcTalkDistance)
                npcTalkDistance.EnableTalk();
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (!Main.DialogueSystemController.IsConversationActive)
        {
            var npcTalkDistance = col.GetComponent<NpcTalkDistance>();
            if (npcTalkDistance)
                npcTalkDistance.DisableTalk();
        }
    }
}
