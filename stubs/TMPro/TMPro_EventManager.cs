// Stand-in for TextMeshPro's event manager: the text-changed event, a list of callbacks.
using System;
using System.Collections.Generic;

namespace TMPro
{
    public static class TMPro_EventManager
    {
        public static readonly FastAction<UnityEngine.Object> TEXT_CHANGED_EVENT = new FastAction<UnityEngine.Object>();
    }

    public class FastAction<A>
    {
        private readonly List<Action<A>> actions = new List<Action<A>>();

        public void Add(Action<A> rhs)
        {
            // A callback added twice runs twice here; TextMeshPro's FastAction ignores a repeat
            // Add.
            actions.Add(rhs);
        }

        public void Remove(Action<A> rhs)
        {
            actions.Remove(rhs);
        }

        public void Call(A param)
        {
            foreach (var action in actions.ToArray())
            {
                action(param);
            }
        }
    }
}
