// Stand-in for DOTween's Tween and Tweener: a value change over the engine's frames with loops, ease and callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A tween plays from creation unless paused. At its first played frame it reads its start value,
    /// then moves the target each frame by Time.deltaTime; after its last loop it calls OnComplete and
    /// is dropped. A tween whose target object was destroyed is dropped silently.
    /// </summary>
    public class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Func<float, float> ease = Easing.Of(Ease.OutQuad);
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isActive = true;

        private readonly UnityEngine.Object target;
        private readonly bool hasTarget;
        private readonly Func<Action<float>> setup;
        private Action<float> apply;
        private float elapsed;

        /// <param name="setup">Reads the start value and returns what sets the target at an eased position (0 start, 1 end).</param>
        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
            this.setup = setup;
            TweenRunner.Add(this);
        }

        internal void Step(float deltaTime)
        {
            if (!isActive || !isPlaying)
            {
                return;
            }
            if (hasTarget && target == null)
            {
                isActive = false;
                return;
            }
            Start();
            elapsed += deltaTime;
            if (loops >= 0 && elapsed >= duration * loops)
            {
                Finish();
                return;
            }
            var loop = duration > 0f ? (int)(elapsed / duration) : 0;
            var t = duration > 0f ? elapsed / duration - loop : 1f;
            apply(At(loop, t));
        }

        /// <summary>
        /// Jumps to the end of the last loop and completes.
        /// </summary>
        internal void Finish()
        {
            if (!isActive)
            {
                return;
            }
            Start();
            apply(At(Math.Max(loops, 1) - 1, 1f));
            isActive = false;
            onComplete?.Invoke();
        }

        private void Start()
        {
            if (apply != null)
            {
                return;
            }
            apply = setup();
            onStart?.Invoke();
        }

        private float At(int loop, float t)
        {
            return ease(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t);
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup) : base(target, duration, setup)
        {
        }
    }

    internal static class Easing
    {
        internal static Func<float, float> Of(Ease ease)
        {
            if (ease == Ease.Linear)
            {
                return t => t;
            }
            var name = ease.ToString();
            if (name.StartsWith("InOut"))
            {
                return t => t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            }
            if (name.StartsWith("In"))
            {
                return t => t * t;
            }
            return t => 1f - (1f - t) * (1f - t);
        }
    }
}
