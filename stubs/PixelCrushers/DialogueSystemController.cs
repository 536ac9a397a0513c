// Stand-in for PixelCrushers.DialogueSystem.DialogueSystemController: the Dialogue Manager
// component; loads its database into Lua, runs one conversation at a time and checks observers.
using System;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    [Serializable]
    public class DisplaySettings
    {
        /// <summary>The object whose dialogue UI component shows conversations (when DialogueUI is not set).</summary>
        public GameObject dialogueUI;
    }

    public class DialogueSystemController : MonoBehaviour
    {
        public DialogueDatabase initialDatabase;
        public DisplaySettings displaySettings = new DisplaySettings();
        public LocalizedTextTable localizedTextTable;

        private IDialogueUI dialogueUI;
        private Transform currentActor;
        private Transform currentConversant;

        public DialogueDatabase MasterDatabase => initialDatabase;

        /// <summary>The UI set here, else the first IDialogueUI component on displaySettings.dialogueUI.</summary>
        public IDialogueUI DialogueUI
        {
            get
            {
                if (dialogueUI is UnityEngine.Object uiObject && uiObject == null)
                {
                    dialogueUI = null;
                }
                if (dialogueUI == null && displaySettings.dialogueUI != null)
                {
                    foreach (MonoBehaviour component in displaySettings.dialogueUI.GetComponents<MonoBehaviour>())
                    {
                        if (component is IDialogueUI ui)
                        {
                            return ui;
                        }
                    }
                }
                return dialogueUI;
            }
            set
            {
                dialogueUI = value;
            }
        }

        /// <summary>The running conversation, or null.</summary>
        public ConversationController ConversationController { get; private set; }

        public bool IsConversationActive => ConversationController != null;

        public Transform CurrentConversant => currentConversant;

        private void Awake()
        {
            DialogueManager.RawInstance = this;
            LoadDatabase();
        }

        /// <summary>Again at Start, for a controller whose database was set after it woke.</summary>
        private void Start()
        {
            LoadDatabase();
        }

        /// <summary>Puts the database's initial values in the Lua tables (values already set are kept).</summary>
        internal void LoadDatabase()
        {
            DialogueLua.AddDatabase(initialDatabase);
        }

        private void Update()
        {
            DialogueManager.CheckLuaObservers(LuaWatchFrequency.EveryUpdate);
            if (ConversationController != null)
            {
                ConversationController.Update();
            }
        }

        private void OnDestroy()
        {
            if (ReferenceEquals(DialogueManager.RawInstance, this))
            {
                DialogueManager.ResetAll();
            }
        }

        public void SetLanguage(string language)
        {
            DialogueManager.SetLanguage(language);
        }

        /// <summary>
        /// Starts the conversation of that title between the actor (usually the player) and the
        /// conversant. Ignored, with a warning, while another conversation runs or when the title is unknown.
        /// </summary>
        public void StartConversation(string title, Transform actor = null, Transform conversant = null)
        {
            if (IsConversationActive)
            {
                Debug.LogWarning("Dialogue System: another conversation is active; not starting '" + title + "'.");
                return;
            }
            Conversation conversation = MasterDatabase != null ? MasterDatabase.GetConversation(title) : null;
            if (conversation == null)
            {
                Debug.LogWarning("Dialogue System: no conversation titled '" + title + "'.");
                return;
            }
            currentActor = actor;
            currentConversant = conversant;
            ConversationController = new ConversationController(this, conversation, actor, conversant);
            Notify("OnConversationStart", actor, conversant);
            ConversationController.Start();
        }

        public void StopConversation()
        {
            if (ConversationController != null)
            {
                ConversationController.End();
            }
        }

        /// <summary>Called by the conversation when it has ended.</summary>
        internal void OnConversationEnded(ConversationController conversation)
        {
            if (ConversationController != conversation)
            {
                return;
            }
            ConversationController = null;
            Notify("OnConversationEnd", conversation.Actor, conversation.Conversant);
            DialogueManager.CheckLuaObservers(LuaWatchFrequency.EndOfConversation);
        }

        /// <summary>Broadcasts the message to both participants (each given the other) and to this object (given the actor).</summary>
        internal void Notify(string message, Transform actor, Transform conversant, object argument = null)
        {
            if (actor != null)
            {
                actor.BroadcastMessage(message, argument ?? conversant, SendMessageOptions.DontRequireReceiver);
            }
            if (conversant != null && conversant != actor)
            {
                conversant.BroadcastMessage(message, argument ?? actor, SendMessageOptions.DontRequireReceiver);
            }
            BroadcastMessage(message, argument ?? actor, SendMessageOptions.DontRequireReceiver);
        }
    }
}
