// Stand-in for the Dialogue System's built-in sequencer commands the data uses: None(),
// Delay(seconds), SetActive(subject[, true|false|flip]) and SendMessage(method[, argument[, subject]]).
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandNone : SequencerCommand
    {
        public void Start()
        {
            Stop();
        }
    }

    public class SequencerCommandDelay : SequencerCommand
    {
        private float stopTime;

        public void Start()
        {
            stopTime = Time.time + GetParameterAsFloat(0);
        }

        public void Update()
        {
            if (Time.time >= stopTime)
            {
                Stop();
            }
        }
    }

    public class SequencerCommandSetActive : SequencerCommand
    {
        public void Start()
        {
            Transform subject = GetSubject(0);
            if (subject != null)
            {
                string state = GetParameter(1, "true").ToLowerInvariant();
                subject.gameObject.SetActive(state == "flip" ? !subject.gameObject.activeSelf : state != "false");
            }
            Stop();
        }
    }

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
