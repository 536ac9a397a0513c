// Stand-in for the Dialogue System's conversation runner: walks a conversation's entries, running
// each entry's Lua script and sequence and showing lines and responses through the dialogue UI.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// An entry is played by running its userScript, then sorting the linked entries whose
    /// conditionsString holds into NPC lines and player responses (by the speaking actor's
    /// IsPlayer). A line with text waits for a continue click, unless only player responses
    /// follow, which are then shown with it. A response or an entry without text goes on when its
    /// sequence has finished. NPC followers come before player responses; with neither, the
    /// conversation ends.
    /// </summary>
    public class ConversationController
    {
        private readonly DialogueSystemController owner;
        private readonly Conversation conversation;
        private readonly List<DialogueEntry> npcFollowers = new List<DialogueEntry>();
        private readonly List<DialogueEntry> pcFollowers = new List<DialogueEntry>();
        private Subtitle subtitle;
        private Sequencer sequencer;
        private bool waitingForContinue;
        private bool waitingForSequence;

        public ConversationController(DialogueSystemController owner, Conversation conversation, Transform actor, Transform conversant)
        {
            this.owner = owner;
            this.conversation = conversation;
            Actor = actor;
            Conversant = conversant;
        }

        public Transform Actor { get; }

        public Transform Conversant { get; }

        public bool IsActive { get; private set; }

        private IDialogueUI UI => owner.DialogueUI;

        internal void Start()
        {
            IsActive = true;
            DialogueDatabase database = owner.MasterDatabase;
            DialogueLua.SetVariable("Actor", ActorName(database.GetActor(conversation.ActorID), Actor));
            DialogueLua.SetVariable("Conversant", ActorName(database.GetActor(conversation.ConversantID), Conversant));
            UI?.Open();
            DialogueEntry first = conversation.GetFirstDialogueEntry();
            if (first == null)
            {
                End();
                return;
            }
            GoTo(first, false);
        }

        private static string ActorName(Actor actor, Transform transform)
        {
            return actor != null ? actor.Name : transform != null ? transform.name : string.Empty;
        }

        /// <summary>Each frame: an entry waiting for its sequence goes on once the sequence is done.</summary>
        internal void Update()
        {
            if (waitingForSequence && (sequencer == null || !sequencer.IsPlaying))
            {
                Advance();
            }
        }

        /// <summary>The continue click: the shown line ends and the conversation goes on.</summary>
        public void OnContinue()
        {
            if (waitingForContinue)
            {
                Advance();
            }
        }

        /// <summary>The player chose a response.</summary>
        public void OnSelectedResponse(Response response)
        {
            if (!IsActive || response == null)
            {
                return;
            }
            UI?.HideResponses();
            UI?.HideSubtitle(subtitle);
            GoTo(response.destinationEntry, true);
        }

        public void End()
        {
            if (!IsActive)
            {
                return;
            }
            IsActive = false;
            waitingForContinue = false;
            waitingForSequence = false;
            UI?.HideResponses();
            UI?.Close();
            owner.OnConversationEnded(this);
        }

        private void GoTo(DialogueEntry entry, bool isResponse)
        {
            waitingForContinue = false;
            waitingForSequence = false;
            Lua.Run(entry.userScript);
            if (!IsActive)
            {
                return;
            }
            EvaluateFollowers(entry);
            if (entry.isGroup)
            {
                Advance();
                return;
            }
            DialogueDatabase database = owner.MasterDatabase;
            bool playerSpeaks = IsPlayerEntry(entry);
            Transform speaker = playerSpeaks ? Actor : Conversant;
            Transform listener = playerSpeaks ? Conversant : Actor;
            Actor speakerActor = database.GetActor(entry.ActorID);
            string text = isResponse ? string.Empty : FormatText(entry.GetDialogueText(Localization.Language));
            subtitle = new Subtitle
            {
                speaker = speaker,
                listener = listener,
                speakerName = speakerActor != null ? speakerActor.Name : string.Empty,
                text = text,
                dialogueEntry = entry
            };
            owner.Notify("OnConversationLine", Actor, Conversant, subtitle);
            // {{end}} is worked out with fixed numbers here: the text length at 30 characters a
            // second, but at least 2 seconds (90 characters give 3, 30 give 2). The Dialogue
            // System takes both numbers from its subtitle settings, and for an entry with no
            // sequence it plays its default sequence, which this code does not.
            string sequence = entry.Sequence.Replace("{{end}}", Mathf.Max(2f, text.Length / 30f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            sequencer = Sequencer.Play(owner.gameObject, sequence, speaker, listener);
            bool responsesNow = npcFollowers.Count == 0 && pcFollowers.Count > 0;
            if (text.Length > 0)
            {
                UI?.ShowSubtitle(subtitle);
                if (responsesNow)
                {
                    ShowResponses();
                }
                else
                {
                    // A line with text always waits for OnContinue here; in the Dialogue System,
                    // whether it waits or goes on when its sequence ends depends on its
                    // continue-button mode.
                    waitingForContinue = true;
                }
            }
            else if (responsesNow)
            {
                ShowResponses();
            }
            else
            {
                waitingForSequence = true;
                Update();
            }
        }

        private void Advance()
        {
            waitingForContinue = false;
            waitingForSequence = false;
            UI?.HideSubtitle(subtitle);
            DialogueManager.CheckLuaObservers(LuaWatchFrequency.EveryDialogueEntry);
            if (!IsActive)
            {
                return;
            }
            if (npcFollowers.Count > 0)
            {
                GoTo(npcFollowers[0], false);
            }
            else if (pcFollowers.Count > 0)
            {
                ShowResponses();
            }
            else
            {
                End();
            }
        }

        private void ShowResponses()
        {
            var responses = new Response[pcFollowers.Count];
            for (int i = 0; i < responses.Length; i++)
            {
                responses[i] = new Response
                {
                    text = FormatText(pcFollowers[i].GetMenuText(Localization.Language)),
                    destinationEntry = pcFollowers[i]
                };
            }
            UI?.ShowResponses(subtitle, responses);
        }

        private void EvaluateFollowers(DialogueEntry entry)
        {
            npcFollowers.Clear();
            pcFollowers.Clear();
            foreach (Link link in entry.outgoingLinks)
            {
                Conversation target = link.destinationConversationID == conversation.id || link.destinationConversationID == 0
                    ? conversation
                    : owner.MasterDatabase.conversations.Find(c => c.id == link.destinationConversationID);
                DialogueEntry destination = target?.GetDialogueEntry(link.destinationDialogueID);
                if (destination != null && Lua.IsTrue(destination.conditionsString))
                {
                    (IsPlayerEntry(destination) ? pcFollowers : npcFollowers).Add(destination);
                }
            }
        }

        private bool IsPlayerEntry(DialogueEntry entry)
        {
            Actor actor = owner.MasterDatabase.GetActor(entry.ActorID);
            return actor != null ? actor.IsPlayer : entry.ActorID == conversation.ActorID;
        }

        /// <summary>Replaces [var=Name] with the variable's value and [lua(code)] with the code's result.</summary>
        private static string FormatText(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
            {
                return text ?? string.Empty;
            }
            // Only these two tags are replaced here; other Dialogue System markup, such as [em1]
            // or [pic=1], is left in the text as it stands.
            text = Regex.Replace(text, @"\[var=([^\]]+)\]", m => DialogueLua.GetVariable(m.Groups[1].Value).AsString);
            return Regex.Replace(text, @"\[lua\((.*?)\)\]", m => Lua.Run("return " + m.Groups[1].Value).AsString);
        }
    }
}
