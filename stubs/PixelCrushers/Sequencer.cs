// Stand-in for PixelCrushers.DialogueSystem.Sequencer: plays a sequence ("Command(a, b)@secs;
// ...") by adding, for each command, the SequencerCommand<Name> component found by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PixelCrushers.DialogueSystem.SequencerCommands;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class Sequencer : MonoBehaviour
    {
        private class PendingCommand
        {
            public string name;
            public string[] parameters;
            public float startTime;
        }

        private static readonly Dictionary<string, Type> CommandTypes = new Dictionary<string, Type>();
        private readonly List<PendingCommand> pending = new List<PendingCommand>();
        private readonly List<SequencerCommand> active = new List<SequencerCommand>();

        public Transform Speaker { get; private set; }

        public Transform Listener { get; private set; }

        /// <summary>True while a command waits for its time or has not stopped.</summary>
        public bool IsPlaying => pending.Count > 0 || active.Any(c => c != null && c.IsPlaying);

        /// <summary>A new sequencer on the host object playing the sequence; null when the sequence has no commands.</summary>
        public static Sequencer Play(GameObject host, string sequence, Transform speaker, Transform listener)
        {
            List<PendingCommand> commands = Parse(sequence);
            if (commands.Count == 0)
            {
                return null;
            }
            Sequencer sequencer = host.AddComponent<Sequencer>();
            sequencer.Speaker = speaker;
            sequencer.Listener = listener;
            float now = Time.time;
            foreach (PendingCommand command in commands)
            {
                command.startTime += now;
            }
            sequencer.pending.AddRange(commands);
            sequencer.StartDueCommands();
            return sequencer;
        }

        private void Update()
        {
            StartDueCommands();
            if (!IsPlaying)
            {
                Destroy(this);
            }
        }

        private void StartDueCommands()
        {
            foreach (PendingCommand command in pending.Where(c => c.startTime <= Time.time).ToList())
            {
                pending.Remove(command);
                Type type = FindCommandType(command.name);
                if (type == null)
                {
                    Debug.LogWarning("Dialogue System: sequencer command '" + command.name + "' not found.");
                    continue;
                }
                var component = (SequencerCommand)gameObject.AddComponent(type);
                component.Initialize(this, command.parameters);
                active.Add(component);
            }
        }

        /// <summary>The class SequencerCommand + name, searched in every loaded assembly.</summary>
        private static Type FindCommandType(string name)
        {
            if (!CommandTypes.TryGetValue(name, out Type type))
            {
                string typeName = "SequencerCommand" + name;
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a =>
                    {
                        try
                        {
                            return a.GetTypes();
                        }
                        catch (System.Reflection.ReflectionTypeLoadException e)
                        {
                            return e.Types.Where(t => t != null).ToArray();
                        }
                    })
                    .FirstOrDefault(t => t.Name == typeName && typeof(SequencerCommand).IsAssignableFrom(t));
                CommandTypes[name] = type;
            }
            return type;
        }

        /// <summary>Commands separated by ';', each "[required ]Name(param, ...)[@seconds]".</summary>
        private static List<PendingCommand> Parse(string sequence)
        {
            var commands = new List<PendingCommand>();
            foreach (string part in SplitOutsideParentheses(sequence ?? string.Empty, ';'))
            {
                string text = part.Trim();
                // The required keyword is only stripped here. In the Dialogue System it makes a
                // command run even when the sequence is cut short, and nothing in this sequencer
                // cuts a sequence short.
                if (text.StartsWith("required ", StringComparison.Ordinal))
                {
                    text = text.Substring(9).Trim();
                }
                int open = text.IndexOf('(');
                int close = text.LastIndexOf(')');
                if (open <= 0 || close < open)
                {
                    continue;
                }
                var command = new PendingCommand { name = text.Substring(0, open).Trim() };
                string arguments = text.Substring(open + 1, close - open - 1);
                command.parameters = arguments.Trim().Length == 0
                    ? new string[0]
                    : SplitOutsideParentheses(arguments, ',').Select(p => p.Trim().Trim('"', '\'')).ToArray();
                // Only a number of seconds is read after the @. A wait of the form @Message(name)
                // fails the float parse, leaves the start time at 0, and the command starts at
                // once. The Dialogue System instead holds such a command until that message is
                // sent.
                int at = text.IndexOf('@', close);
                if (at > 0)
                {
                    float.TryParse(text.Substring(at + 1).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out command.startTime);
                }
                commands.Add(command);
            }
            return commands;
        }

        private static List<string> SplitOutsideParentheses(string s, char separator)
        {
            var parts = new List<string>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(')
                {
                    depth++;
                }
                else if (s[i] == ')')
                {
                    depth--;
                }
                else if (s[i] == separator && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts;
        }
    }
}
