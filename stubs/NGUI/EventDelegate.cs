// Stand-in for NGUI's EventDelegate: a callback kept in a list that buttons, toggles and tweens run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>Set in a prefab description: the component whose parameterless method runs.</summary>
    public MonoBehaviour target;
    public string methodName;
    public bool oneShot;

    [NonSerialized] private Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            MethodInfo method = target.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(target, null);
                return true;
            }
        }
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is Callback call)
        {
            return mCallback != null && mCallback.Equals(call);
        }
        if (obj is EventDelegate other)
        {
            if (mCallback != null || other.mCallback != null)
            {
                return mCallback != null && mCallback.Equals(other.mCallback);
            }
            return target == other.target && methodName == other.methodName;
        }
        return false;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (methodName ?? "").GetHashCode();
    }

    /// <summary>Runs every delegate of the list in order; one-shot ones are removed after they ran.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            // This stub removes a null entry from the list, whereas NGUI's EventDelegate leaves it
            // in place and steps past it.
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            del.Execute();
            if (i >= list.Count)
            {
                break;
            }
            if (list[i] != del)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            i++;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, new EventDelegate(callback));
    }

    /// <summary>Adds the delegate unless an equal one is already in the list (then returns that one).</summary>
    public static EventDelegate Add(List<EventDelegate> list, EventDelegate del)
    {
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(del))
            {
                return existing;
            }
        }
        list.Add(del);
        return del;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        return Add(list, callback);
    }
}
