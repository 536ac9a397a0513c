// Stand-in for DOTween's tween settings and controls (SetEase, SetLoops, OnStart, OnComplete, Pause, Play, Complete, WaitForCompletion).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = Easing.Of(ease);
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.ease = animCurve.Evaluate;
            return t;
        }

        /// <summary>
        /// -1 loops for ever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// Called at the first played frame.
        /// </summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        /// <summary>
        /// Called when the last loop ends (never for infinite loops) or on Complete.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }

        /// <summary>
        /// Does nothing on a null tween (the game calls it before its first tween exists).
        /// </summary>
        public static void Complete(this Tween t)
        {
            t?.Finish();
        }

        /// <summary>
        /// Waits in a coroutine until the tween has completed or was dropped.
        /// </summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTween(t);
        }

        private sealed class WaitForTween : CustomYieldInstruction
        {
            private readonly Tween tween;

            public WaitForTween(Tween tween)
            {
                this.tween = tween;
            }

            public override bool keepWaiting => tween.isActive;
        }
    }
}
