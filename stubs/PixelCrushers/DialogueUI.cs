// Stand-in for the Dialogue System's dialogue UI contract (IDialogueUI, Subtitle, Response): what
// a running conversation hands to the UI that shows it.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public interface IDialogueUI
    {
        void Open();
        void Close();
        void ShowSubtitle(Subtitle subtitle);
        void HideSubtitle(Subtitle subtitle);
        void ShowResponses(Subtitle subtitle, Response[] responses);
        void HideResponses();
    }

    /// <summary>A line being shown: who says it to whom, its text, and its entry.</summary>
    public class Subtitle
    {
        public Transform speaker;
        public Transform listener;
        public string speakerName;
        public string text;
        public DialogueEntry dialogueEntry;
    }

    /// <summary>A player response offered in the menu.</summary>
    public class Response
    {
        public string text;
        public DialogueEntry destinationEntry;
    }
}
