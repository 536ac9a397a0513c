/*
 * Lets any Animator register a timed clip callback, adding an AnimatorCallback component to its
 * GameObject on first use and forwarding the arguments to Init.
 */
using System;
using UnityEngine;

public static class AnimatorExtensions {
    public static void AddEvent(this Animator animator, string name, float nomalizeTime, Action callback, bool destroyOncall = true, int animationIndex = 0)
    {
        var animateCB = animator.gameObject.GetComponent<AnimatorCallback>();

        if (!animateCB)
        {
            animateCB = animator.gameObject.AddComponent<AnimatorCallback>();
        }

        animateCB.Init(animator, name, nomalizeTime, callback, destroyOncall, animationIndex);
    }
}
