// Stand-in for DOTween's shortcut extensions and DOTween.To: the tweens the game starts on transforms, materials, lights and values.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.position;
                return e => target.position = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localPosition;
                return e => target.localPosition = new Vector3(from.x, from.y + (endValue - from.y) * e, from.z);
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.rotation;
                var to = Quaternion.Euler(endValue);
                return e => target.rotation = Quaternion.Slerp(from, to, e);
            });
        }

        /// <summary>
        /// Turns the transform to face the point; with AxisConstraint.Y it turns about the Y axis only.
        /// </summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.rotation;
                var direction = towards - target.position;
                if (axisConstraint == AxisConstraint.Y)
                {
                    direction.y = 0f;
                }
                var to = direction.sqrMagnitude > 0f ? Quaternion.LookRotation(direction) : from;
                return e => target.rotation = Quaternion.Slerp(from, to, e);
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return e => target.localScale = Vector3.LerpUnclamped(from, endValue, e);
            });
        }

        /// <summary>
        /// Swings the scale around its start value (vibrato swings, fading out if asked) and ends on the start value.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            var tweener = new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return e =>
                {
                    // The randomness argument is ignored in this stub and the swing is the same on
                    // every axis at once, unlike DOTween, whose shake uses randomness to vary the
                    // direction of each swing.
                    var swing = strength * (float)Math.Sin(e * vibrato * Math.PI) * (fadeOut ? 1f - e : 1f);
                    target.localScale = from + Vector3.one * swing;
                };
            });
            tweener.ease = Easing.Of(Ease.Linear);
            return tweener;
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.color;
                return e => target.color = Color.Lerp(from, endValue, e);
            });
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.color;
                return e => target.color = Color.Lerp(from, endValue, e);
            });
        }
    }

    public static class DOTween
    {
        /// <summary>
        /// Tweens any colour value through its getter and setter.
        /// </summary>
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                var from = getter();
                return e => setter(Color.Lerp(from, endValue, e));
            });
        }
    }
}
