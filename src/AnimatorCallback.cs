/*
 * Registers C# callbacks that fire when an animation clip reaches a given fraction of its length.
 * Init turns the fraction into a time on the chosen clip of the animator's controller and stores
 * the callback under its name. It adds an AnimationEvent to the clip only when that name is new,
 * and Unity then calls OnCallback with the name. One-shot entries remove their clip event and
 * dictionary entry before the callback runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorCallback : MonoBehaviour
{
    struct AnimatorCallbackBean
    {
        public string name;
        public int animationIndex;
        /// <summary>
        /// Holds seconds rather than a fraction, because Init passes the computed event time here.
        /// </summary>
        public float normalizeTime;
        public bool oneTimeCall;
        public Action callback;

        public AnimatorCallbackBean(string name, float normalizeTime, Action callback = null, bool destroyOnCall = true, int animationIndex = 0)
        {
            this.name = name;
            this.normalizeTime = normalizeTime;
            this.callback = callback;
            this.oneTimeCall = destroyOnCall;
            this.animationIndex = animationIndex;
        }
    }

    private Animator animator;
    private Dictionary<string, AnimatorCallbackBean> callbacks = new Dictionary<string, AnimatorCallbackBean>();

    public void Init(Animator animator, string name, float nomalizeTime, Action callback, bool destroyOnCall, int animationIndex = 0)
    {
        // Only the first animator passed is kept, and DestroyEvent later reads clips from it.
        if (this.animator == null)
        {
            this.animator = animator;
        }
        var callback_event = new AnimationEvent();
        var clip = animator.runtimeAnimatorController.animationClips[animationIndex];

        callback_event.functionName = "OnCallback";
        callback_event.stringParameter = name;
        // For example, a 2 s clip with nomalizeTime 0.25 gets its event at 0.5 s.
        callback_event.time = clip.length * nomalizeTime;
        // Tagging the event with this GameObject lets DestroyEvent remove only this object's
        // events from the shared clip.
        callback_event.objectReferenceParameter = gameObject;

        var bean = new AnimatorCallbackBean(name, callback_event.time, callback, destroyOnCall, animationIndex);

        var isFind = AddToCallbackDictionary(bean);

        // Registering an existing name again replaces the callback but adds no second event, so
        // the clip keeps the earlier event time.
        if (!isFind)
        {
            clip.AddEvent(callback_event);
        }
    }

    public void OnCallback(string key)
    {
        if (callbacks.TryGetValue(key, out var bean))
        {
            var callback = bean.callback;

            // Removing the entry before invoking lets the callback register the same name again,
            // and that new entry is not deleted afterwards.
            if (bean.oneTimeCall is true)
            {
                DestroyEvent(bean);
            }

            callback?.Invoke();
        }
    }

    private bool AddToCallbackDictionary(AnimatorCallbackBean callbackBean)
    {
        var isFind = false;
        var key = callbackBean.name;

        // Returns true when the name was already registered, which tells Init to skip adding
        // another event.
        if (callbacks.ContainsKey(key) is true)
        {
            isFind = true;
            callbacks[key] = callbackBean;
        }
        else
        {
            callbacks.Add(key, callbackBean);
        }

        return isFind;
    }

    private void DestroyEvent(AnimatorCallbackBean bean)
    {
        var key = bean.name;
        var animIndex = bean.animationIndex;
        var clip = animator.runtimeAnimatorController.animationClips[animIndex];
        // The clip is shared by every animator with this controller, so only the event this object
        // added (its name and this GameObject) is removed.
        clip.events = clip.events.ToList().FindAll((clipEvent) => { return clipEvent.stringParameter != key || clipEvent.objectReferenceParameter != gameObject; }).ToArray();
        callbacks.Remove(key);
    }
}
