// Stand-in for UnityEngine's animation types: an Animator keeps its parameters and the state last played (enabling it
// starts its controller's first clip, disabling it resets it), and the playing state's clip, played once, sends its
// events to the scripts of the animator's object at their times in game time; curves evaluate linearly between keys.
// Nothing is animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly HashSet<string> triggers = new HashSet<string>();
        private string stateName = "";
        private float stateStart;
        private float sentUntil;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>The state last given to Play.</summary>
        public string CurrentStateName => stateName;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);

        /// <summary>True while a trigger is set and not reset (there is no state machine to consume it).</summary>
        public bool IsTriggerSet(string name) => triggers.Contains(name);

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            this.stateName = stateName;
            stateStart = Time.time - normalizedTime * StateLength(stateName) / Math.Max(speed, 1e-4f);
            sentUntil = StateTime - 1e-4f;
        }

        private float StateTime => (Time.time - stateStart) * speed;

        private AnimationClip Clip(string state) => runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == state);

        private float StateLength(string state)
        {
            AnimationClip clip = Clip(state);
            return clip != null && clip.length > 0f ? clip.length : 1f;
        }

        /// <summary>As Unity's animator: enabled, it plays its default state (the controller's first clip) unless Play named one.</summary>
        private void OnEnable()
        {
            if (stateName == "" && runtimeAnimatorController?.animationClips.FirstOrDefault() is AnimationClip first)
            {
                Play(first.name);
            }
        }

        private void OnDisable() => stateName = "";

        /// <summary>Sends the events of the playing clip whose time came since the last frame.</summary>
        private void Update()
        {
            AnimationEvent[] due = Clip(stateName)?.events.Where(e => e.time > sentUntil && e.time <= StateTime).ToArray();
            sentUntil = StateTime;
            foreach (AnimationEvent e in due ?? new AnimationEvent[0])
            {
                Messages.SendEvent(gameObject, e);
            }
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];

        public void AddEvent(AnimationEvent evt) => events = events.Append(evt).OrderBy(e => e.time).ToArray();
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public float time { get; set; }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public AnimationCurve() : this(new Keyframe[0])
        {
        }

        /// <summary>Linear between keys; the end values hold outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
