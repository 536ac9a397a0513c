// Stand-in for UnityEngine.GameObject: components, tag/layer, activation, lookups and messages; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool isAsset;
        internal SceneData sceneData;
        private Transform tr;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.AssetDepth > 0;
            tr = (Transform)AddComponentRaw(typeof(Transform));
            if (!isAsset)
            {
                sceneData = SceneManager.NewObjectScene;
                Engine.Register(this);
            }
        }

        public GameObject gameObject => this;

        public Transform transform => tr;

        /// <summary>
        /// Any string is accepted as a tag here; Unity reports an error when the tag is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is accepted here; Unity rejects a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => activeSelfFlag;

        public bool activeInHierarchy => activeSelfFlag && (tr.parent is null || tr.parent.gameObject.activeInHierarchy);

        internal bool IsLive => !isAsset && !destroyed;

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            Engine.Refresh(this);
        }

        internal void SetScene(SceneData data)
        {
            sceneData = data;
            foreach (Transform child in tr.children.ToArray())
            {
                child.gameObject.SetScene(data);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentRaw(componentType);
            Engine.Refresh(this);
            return c;
        }

        internal Component AddComponentRaw(Type type, bool withRequired = true)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is added; Unity's attribute can
                // name up to three types and adds them all.
                if (withRequired && req.m_Type0 != null && GetComponent(req.m_Type0) is null && !req.m_Type0.IsAbstract)
                {
                    AddComponentRaw(req.m_Type0);
                }
            }
            Component.nextOwner = this;
            Component c = (Component)Activator.CreateInstance(type, true);
            Component.nextOwner = null;
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type) =>
            components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            InChildren(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        /// <summary>
        /// Passes true, so components on inactive parents are found too; Unity's overload without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>() => GetComponentsInParent<T>(true).FirstOrDefault();

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (Transform t = tr; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    result.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return result.ToArray();
        }

        internal IEnumerable<GameObject> InChildren(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in tr.children.ToArray())
            {
                foreach (GameObject g in child.gameObject.InChildren(includeInactive))
                {
                    yield return g;
                }
            }
        }

        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject g in Engine.LiveObjects())
            {
                if (g.name != parts[0] || (rooted && !(g.tr.parent is null)))
                {
                    continue;
                }
                GameObject found = parts.Length == 1 ? g : g.tr.Find(parts[1])?.gameObject;
                if (found != null && found.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);

        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject g in InChildren(false).ToList())
            {
                received |= Messages.Send(g, methodName, parameter);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }
    }
}
