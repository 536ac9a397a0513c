// Stand-in driver (not a Unity API): how the host and tests drive the engine's frames, lifecycle and clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The one non-Unity API: how the host and tests drive the engine.</summary>
    public static class Engine
    {
        /// <summary>deltaTime (unscaled) of each stepped frame.</summary>
        public static float FixedStep = 1f / 30f;

        private static readonly List<GameObject> live = new List<GameObject>();
        private static readonly List<Behaviour> enabledList = new List<Behaviour>();
        private static readonly List<Behaviour> startQueue = new List<Behaviour>();
        private static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();

        internal static int AssetDepth;
        internal static bool InFrame;

        /// <summary>Raised while a scene loads: the one playing the engine puts its root objects in (objects created then belong to that scene).</summary>
        public static event Action<Scene> SceneLoading;

        /// <summary>Per-frame hook for other stand-ins (physics), run after FixedUpdate.</summary>
        internal static event Action AfterFixedUpdate;

        /// <summary>Clean state: destroys every object (DontDestroyOnLoad ones too), unloads scenes, sets time and frame to 0,
        /// clears PlayerPrefs, Input, a requested quit, the Resources cache and the handlers of SceneLoading and of SceneManager's events.</summary>
        public static void Reset()
        {
            InFrame = false;
            foreach (GameObject g in live.ToArray())
            {
                if (g.transform.parent is null)
                {
                    DestroyNow(g);
                }
            }
            foreach (GameObject g in live)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            live.Clear();
            enabledList.Clear();
            startQueue.Clear();
            destroyQueue.Clear();
            Scheduler.Clear();
            Time.ResetClock();
            Resources.ClearCache();
            SceneManager.ResetScenes();
            PlayerPrefs.DeleteAll();
            Input.ResetState();
            Application.QuitRequested = false;
            SceneLoading = null;
        }

        /// <summary>Runs every static [RuntimeInitializeOnLoadMethod] method (BeforeSceneLoad ones first); all loaded assemblies if none given.</summary>
        public static void RunInitializeOnLoadMethods(params Assembly[] assemblies)
        {
            if (assemblies == null || assemblies.Length == 0)
            {
                assemblies = AppDomain.CurrentDomain.GetAssemblies();
            }
            var methods = new List<(MethodInfo m, RuntimeInitializeOnLoadMethodAttribute a)>();
            foreach (Assembly asm in assemblies)
            {
                foreach (Type t in SafeTypes(asm))
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                        if (a != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                        {
                            methods.Add((m, a));
                        }
                    }
                }
            }
            // BeforeSceneLoad methods run first and every other load type after them, all in one
            // pass with no scene load between; Unity orders the load types more finely and runs
            // AfterSceneLoad ones only once the first scene has loaded.
            foreach (var (m, _) in methods.OrderBy(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad ? 0 : 1))
            {
                Messages.Run(() => m.Invoke(null, null));
            }
        }

        /// <summary>One frame each: Start for new components, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                InFrame = true;
                // The clock moves by FixedStep each frame, whatever the wall clock does; Unity
                // measures real frame time.
                Time.Advance(FixedStep);
                SceneManager.RunPendingAsync();
                RunStarts();
                // FixedUpdate and the physics hook run exactly once per stepped frame when time
                // moves, whereas Unity runs FixedUpdate as many times as fixed timesteps fit into
                // the frame, which may be none or several.
                if (Time.deltaTime > 0f)
                {
                    CallAll("FixedUpdate");
                    AfterFixedUpdate?.Invoke();
                }
                CallAll("Update");
                Scheduler.RunFramePhase();
                CallAll("LateUpdate");
                Scheduler.RunEndOfFrame();
                RunDestroys();
                InFrame = false;
                SceneManager.RunPendingSync();
            }
        }

        /// <summary>Steps frames until that many seconds have passed on the unscaled clock (so a timeScale of 0 cannot stall it).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FixedStep - 1e-4);
            Step(Math.Max(frames, 0));
        }

        internal static void RaiseSceneLoading(Scene scene) => SceneLoading?.Invoke(scene);

        internal static void Register(GameObject g) => live.Add(g);

        internal static List<GameObject> LiveObjects() => live.Where(g => !g.destroyed).ToList();

        private static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                Behaviour[] batch = startQueue.ToArray();
                startQueue.Clear();
                foreach (Behaviour b in batch)
                {
                    b.startQueued = false;
                    if (b.started || !b.onEnabled || b.destroyed)
                    {
                        continue;
                    }
                    b.started = true;
                    object result = Messages.Call(b, "Start");
                    if (result is System.Collections.IEnumerator routine && b is MonoBehaviour mb)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (Behaviour b in enabledList.ToArray())
            {
                if (b.onEnabled && b.started && !b.destroyed)
                {
                    Messages.Call(b, message);
                }
            }
        }

        /// <summary>Brings the components of a GameObject and its children in line with their active/enabled state (Awake, OnEnable, OnDisable).</summary>
        internal static void Refresh(GameObject g)
        {
            if (g.destroyed || g.isAsset)
            {
                return;
            }
            foreach (Component c in g.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    RefreshOne(b);
                    if (!g.activeInHierarchy && b is MonoBehaviour mb)
                    {
                        Scheduler.StopAll(mb);
                    }
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void RefreshOne(Behaviour b)
        {
            GameObject g = b.owner;
            if (b.destroyed || g == null || !g.IsLive)
            {
                return;
            }
            if (!b.awoken && g.activeInHierarchy)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
            }
            bool on = !b.destroyed && g.IsLive && g.activeInHierarchy && b.enabled;
            if (on && !b.onEnabled)
            {
                b.onEnabled = true;
                enabledList.Add(b);
                Messages.Call(b, "OnEnable");
                if (!b.started && !b.startQueued)
                {
                    b.startQueued = true;
                    startQueue.Add(b);
                }
            }
            else if (!on && b.onEnabled)
            {
                b.onEnabled = false;
                enabledList.Remove(b);
                Messages.Call(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        private static void RunDestroys()
        {
            while (true)
            {
                var due = destroyQueue.Where(d => d.time <= Time.time + 1e-5f).ToList();
                if (due.Count == 0)
                {
                    return;
                }
                destroyQueue.RemoveAll(d => d.time <= Time.time + 1e-5f);
                foreach (var d in due)
                {
                    DestroyNow(d.obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject g)
            {
                List<GameObject> all = g.InChildren(true).ToList();
                if (!g.isAsset)
                {
                    foreach (Behaviour b in all.SelectMany(x => x.components).OfType<Behaviour>().ToList())
                    {
                        if (b.onEnabled)
                        {
                            b.onEnabled = false;
                            enabledList.Remove(b);
                            Messages.Call(b, "OnDisable");
                        }
                    }
                    foreach (Behaviour b in all.SelectMany(x => x.components).OfType<Behaviour>().ToList())
                    {
                        StopBehaviour(b);
                        if (b.awoken && !b.destroyed)
                        {
                            Messages.Call(b, "OnDestroy");
                        }
                    }
                }
                foreach (GameObject x in all)
                {
                    foreach (Component c in x.components)
                    {
                        c.destroyed = true;
                    }
                    x.destroyed = true;
                    live.Remove(x);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it too but logs
                // an error.
                if (c is Transform)
                {
                    return;
                }
                if (c is Behaviour b)
                {
                    if (b.onEnabled)
                    {
                        b.onEnabled = false;
                        enabledList.Remove(b);
                        Messages.Call(b, "OnDisable");
                    }
                    StopBehaviour(b);
                    if (b.awoken)
                    {
                        Messages.Call(b, "OnDestroy");
                    }
                }
                c.destroyed = true;
                c.owner?.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void StopBehaviour(Behaviour b)
        {
            if (b is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb);
            }
        }

        internal static IEnumerable<Type> SafeTypes(Assembly asm)
        {
            try
            {
                return asm.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }

    /// <summary>Finds and calls Unity messages (magic methods) by name, whatever their access, base classes' private ones included.</summary>
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        private static MethodInfo[] Find(Type type, string name)
        {
            if (!cache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters
                            && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition() || SameParams(x, m)))
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                cache[(type, name)] = found;
            }
            return found;
        }

        private static bool SameParams(MethodInfo a, MethodInfo b) =>
            a.GetParameters().Select(p => p.ParameterType).SequenceEqual(b.GetParameters().Select(p => p.ParameterType));

        /// <summary>Calls a parameterless message; returns its result (an IEnumerator Start, for instance).</summary>
        internal static object Call(object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
            {
                return null;
            }
            object result = null;
            Run(() => result = m.Invoke(target, null));
            return result;
        }

        /// <summary>Calls a method by name with one argument or none (SendMessage).</summary>
        internal static object Invoke(object target, string name, object value)
        {
            MethodInfo m = Pick(target.GetType(), name, value);
            if (m == null)
            {
                return null;
            }
            object result = null;
            Run(() => result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
            return result;
        }

        private static MethodInfo Pick(Type type, string name, object value)
        {
            MethodInfo[] all = Find(type, name);
            return all.FirstOrDefault(m => m.GetParameters().Length == 1 && Fits(m.GetParameters()[0].ParameterType, value))
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        private static bool Fits(Type p, object value) =>
            value == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(value);

        /// <summary>SendMessage to every component of a GameObject; true if any had the method.</summary>
        internal static bool Send(GameObject g, string name, object value)
        {
            bool received = false;
            foreach (Component c in g.components.ToArray())
            {
                if (!c.destroyed && Pick(c.GetType(), name, value) != null)
                {
                    received = true;
                    Invoke(c, name, value);
                }
            }
            return received;
        }

        /// <summary>An animation event to every component of a GameObject, each method given the event's parameter of its own
        /// parameter's type (string, float, int, object reference or the event itself), as Unity does.</summary>
        internal static void SendEvent(GameObject g, AnimationEvent e)
        {
            object[] parameters = { e.stringParameter, e.floatParameter, e.intParameter, e.objectReferenceParameter, e };
            foreach (Component c in g.components.ToArray())
            {
                Type p = Find(c.GetType(), e.functionName).FirstOrDefault()?.GetParameters().FirstOrDefault()?.ParameterType;
                if (!c.destroyed)
                {
                    Invoke(c, e.functionName, p == null ? null : parameters.FirstOrDefault(v => v != null && p.IsInstanceOfType(v)));
                }
            }
        }

        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
