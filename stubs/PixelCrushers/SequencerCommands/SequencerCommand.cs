// Stand-in for PixelCrushers.DialogueSystem.SequencerCommands.SequencerCommand: the base of a
// sequence command, a component that starts as a Unity component does and ends with Stop().
using System;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommand : MonoBehaviour
    {
        private string[] parameters = new string[0];

        protected Sequencer Sequencer { get; private set; }

        protected Transform Speaker => Sequencer != null ? Sequencer.Speaker : null;

        protected Transform Listener => Sequencer != null ? Sequencer.Listener : null;

        public bool IsPlaying { get; private set; }

        public void Initialize(Sequencer sequencer, string[] parameters)
        {
            Sequencer = sequencer;
            this.parameters = parameters ?? new string[0];
            IsPlaying = true;
        }

        protected string GetParameter(int i, string defaultValue = null)
        {
            return i < parameters.Length ? parameters[i] : defaultValue;
        }

        /// <summary>The object a parameter names: "speaker", "listener", "tag=Tag" (the first object with the tag), or a GameObject by name (inactive ones too).</summary>
        protected Transform GetSubject(int i, Transform defaultSubject = null)
        {
            string specifier = GetParameter(i);
            if (string.IsNullOrEmpty(specifier))
            {
                return defaultSubject;
            }
            if (string.Equals(specifier, "speaker", StringComparison.OrdinalIgnoreCase))
            {
                return Speaker;
            }
            if (string.Equals(specifier, "listener", StringComparison.OrdinalIgnoreCase))
            {
                return Listener;
            }
            if (specifier.StartsWith("tag=", StringComparison.OrdinalIgnoreCase))
            {
                GameObject tagged = GameObject.FindWithTag(specifier.Substring(4));
                return tagged != null ? tagged.transform : null;
            }
            GameObject found = GameObject.Find(specifier);
            if (found == null)
            {
                found = Engine.LiveObjects().FirstOrDefault(g => g.name == specifier);
            }
            return found != null ? found.transform : null;
        }

        /// <summary>Ends the command and removes it.</summary>
        protected virtual void Stop()
        {
            IsPlaying = false;
            Destroy(this);
        }
    }
}
