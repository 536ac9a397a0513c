// Stand-in for UnityEngine.Component: a part of a GameObject; lookups and messages go to its GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic]
        internal static GameObject nextOwner;
        internal GameObject owner;
        internal bool awoken;
        internal bool onEnabled;
        internal bool started;
        internal bool startQueued;

        public Component()
        {
            owner = nextOwner;
        }

        public GameObject gameObject => owner;

        public Transform transform => owner?.transform;

        public override string name
        {
            get => owner != null ? owner.name : base.name;
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public bool CompareTag(string tag) => owner.CompareTag(tag);

        public T GetComponent<T>() => owner.GetComponent<T>();

        public Component GetComponent(Type type) => owner.GetComponent(type);

        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);

        /// <summary>
        /// There is no includeInactive overload here, unlike Unity's
        /// GetComponentsInChildren&lt;T&gt;(bool).
        /// </summary>
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>(false);

        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

        public void SendMessage(string methodName) => owner.SendMessage(methodName);

        public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);

        /// <summary>
        /// Unity also has SendMessage(name, value), BroadcastMessage(name) and
        /// BroadcastMessage(name, value); only the overloads shown exist here.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);

        public void BroadcastMessage(string methodName, SendMessageOptions options) => owner.BroadcastMessage(methodName, options);

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) =>
            owner.BroadcastMessage(methodName, parameter, options);
    }
}
