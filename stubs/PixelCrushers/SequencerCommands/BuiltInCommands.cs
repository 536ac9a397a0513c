// Stand-in for the Dialogue System's built-in sequencer command the data uses:
// SendMessage(method[, argument[, subject]]).
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>Sends the message (with the argument when one is given) to the subject, the speaker by default.</summary>
    public class SequencerCommandSendMessage : SequencerCommand
    {
        public void Start()
        {
            string method = GetParameter(0);
            string argument = GetParameter(1);
            Transform subject = GetSubject(2, Speaker);
            if (subject != null && !string.IsNullOrEmpty(method))
            {
                if (string.IsNullOrEmpty(argument))
                {
                    subject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    subject.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
                }
            }
            Stop();
        }
    }
}
