// Stand-in for PixelCrushers.DialogueSystem.ConversationTrigger: OnUse starts the conversation of
// its title between its actor and conversant (this object when none is set).
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class ConversationTrigger : MonoBehaviour
    {
        public string conversation;
        public Transform actor;
        public Transform conversant;

        public virtual void OnUse()
        {
            DialogueManager.StartConversation(conversation, actor, conversant != null ? conversant : transform);
        }
    }
}
