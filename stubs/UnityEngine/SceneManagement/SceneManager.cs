// Stand-in for UnityEngine.SceneManagement.SceneManager: keeps the loaded scenes and the active one; no scene files,
// the one playing the engine puts a scene's root objects in through Engine.SceneLoading.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly List<SceneData> loaded = new List<SceneData>();
        private static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
        private static readonly List<(string name, LoadSceneMode mode)> endOfFrameLoads = new List<(string, LoadSceneMode)>();
        private static SceneData active;
        private static SceneData loading;
        private static SceneData untitled;
        private static int nextHandle;

        static SceneManager()
        {
            ResetScenes();
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene> sceneUnloaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static SceneData DontDestroyScene { get; private set; }

        internal static SceneData NewObjectScene => loading ?? active;

        public static Scene GetActiveScene() => new Scene(active);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            if (scene.data != active)
            {
                SceneData old = active;
                active = scene.data;
                Messages.Run(() => activeSceneChanged?.Invoke(new Scene(old), scene));
            }
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        /// <summary>Outside a frame (host, test) the load completes at once; during a frame, at the end of that frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Engine.InFrame)
            {
                endOfFrameLoads.Add((sceneName, mode));
            }
            else
            {
                Load(sceneName, mode);
            }
        }

        /// <summary>The load happens at the start of the next Engine.Step; the operation is done after it.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pendingLoads.Add((sceneName, mode, op));
            return op;
        }

        internal static void RunPendingAsync()
        {
            var loads = pendingLoads.ToList();
            pendingLoads.Clear();
            foreach (var (name, mode, op) in loads)
            {
                Load(name, mode);
                op.Complete();
            }
        }

        internal static void RunPendingSync()
        {
            while (endOfFrameLoads.Count > 0)
            {
                var (name, mode) = endOfFrameLoads[0];
                endOfFrameLoads.RemoveAt(0);
                Load(name, mode);
            }
        }

        /// <summary>Order as Unity: the replaced scenes' objects are destroyed (except DontDestroyOnLoad ones), the new scene's
        /// objects come in (Engine.SceneLoading), then activeSceneChanged, sceneLoaded and sceneUnloaded for each replaced scene.</summary>
        private static void Load(string name, LoadSceneMode mode)
        {
            // Any name makes a new loaded scene here, with no check that such a scene exists;
            // Unity logs an error and loads nothing for a name it cannot find in the build.
            var data = new SceneData { handle = ++nextHandle, name = name };
            List<SceneData> replaced = mode == LoadSceneMode.Single ? loaded.ToList() : new List<SceneData>();
            foreach (SceneData old in replaced)
            {
                DestroyRoots(old);
            }
            loaded.Add(data);
            loading = data;
            try
            {
                Messages.Run(() => Engine.RaiseSceneLoading(new Scene(data)));
            }
            finally
            {
                loading = null;
            }
            data.isLoaded = true;
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData old in replaced)
                {
                    old.isLoaded = false;
                    loaded.Remove(old);
                }
                SceneData previous = active;
                active = data;
                Messages.Run(() => activeSceneChanged?.Invoke(new Scene(previous), new Scene(data)));
            }
            Messages.Run(() => sceneLoaded?.Invoke(new Scene(data), mode));
            foreach (SceneData old in replaced.Where(s => s != untitled))
            {
                Messages.Run(() => sceneUnloaded?.Invoke(new Scene(old)));
            }
        }

        private static void DestroyRoots(SceneData scene)
        {
            foreach (GameObject root in new Scene(scene).GetRootGameObjects())
            {
                Engine.DestroyNow(root);
            }
        }

        internal static void ResetScenes()
        {
            loaded.Clear();
            pendingLoads.Clear();
            endOfFrameLoads.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            untitled = new SceneData { handle = ++nextHandle, name = "Untitled", isLoaded = true };
            loaded.Add(untitled);
            active = untitled;
            loading = null;
            DontDestroyScene = new SceneData { handle = ++nextHandle, name = "DontDestroyOnLoad", isLoaded = true };
        }
    }
}
