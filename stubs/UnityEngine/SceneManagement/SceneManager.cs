// Stand-in for UnityEngine.SceneManagement.SceneManager: keeps the loaded scenes and the active one; no scene files,
// the one playing the engine puts a scene's root objects in through Engine.SceneLoading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build settings' scene list (the game's SceneType order); other names load with build index -1.</summary>
        private static readonly string[] buildScenes =
        {
            "Splash", "Login", "CreateCharacter", "PlayerBedRoom", "PlayerLivingRoom", "PlayerHouse", "MiniGameToilet",
            "MiniGameGreenHouse", "ClockTower", "MiniGameGarbageFactory", "NorthWest", "NorthEast", "MiniGameGrocery", "East",
            "School", "SouthEast", "South", "SouthWest", "West", "EndScene", "MiniGameFitness", "MiniGameToiletTemple",
            "MiniGameFlowerShop", "MiniGameFood", "MiniGameBacteria", "MiniGameExam"
        };

        private static readonly List<SceneData> loaded = new List<SceneData>();
        private static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
        private static readonly List<(string name, LoadSceneMode mode)> endOfFrameLoads = new List<(string, LoadSceneMode)>();
        private static readonly List<(SceneData scene, AsyncOperation op)> pendingUnloads = new List<(SceneData, AsyncOperation)>();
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

        public static int sceneCount => loaded.Count;

        public static int sceneCountInBuildSettings => buildScenes.Length;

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

        public static Scene GetSceneAt(int index) => new Scene(loaded[index]);

        public static Scene GetSceneByName(string name) => new Scene(loaded.FirstOrDefault(s => s.name == name));

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(loaded.FirstOrDefault(s => s.buildIndex == buildIndex));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(buildScenes[sceneBuildIndex], LoadSceneMode.Single);

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadScene(buildScenes[sceneBuildIndex], mode);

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

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(buildScenes[sceneBuildIndex], mode);

        /// <summary>The load happens at the start of the next Engine.Step; the operation is done after it.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pendingLoads.Add((sceneName, mode, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return null;
            }
            var op = new AsyncOperation();
            pendingUnloads.Add((scene.data, op));
            return op;
        }

        internal static void RunPendingAsync()
        {
            var loads = pendingLoads.ToList();
            var unloads = pendingUnloads.ToList();
            pendingLoads.Clear();
            pendingUnloads.Clear();
            foreach (var (name, mode, op) in loads)
            {
                Load(name, mode);
                op.Complete();
            }
            foreach (var (scene, op) in unloads)
            {
                Unload(scene);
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
            var data = new SceneData { handle = ++nextHandle, name = name, buildIndex = Array.IndexOf(buildScenes, name) };
            List<SceneData> replaced = mode == LoadSceneMode.Single ? loaded.ToList() : new List<SceneData>();
            foreach (SceneData old in replaced)
            {
                DestroyRoots(old);
            }
            loaded.Add(data);
            loading = data;
            Time.MarkLevelLoad();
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

        private static void Unload(SceneData scene)
        {
            if (!scene.isLoaded)
            {
                return;
            }
            DestroyRoots(scene);
            scene.isLoaded = false;
            loaded.Remove(scene);
            if (active == scene && loaded.Count > 0)
            {
                active = loaded[0];
                Messages.Run(() => activeSceneChanged?.Invoke(new Scene(scene), new Scene(active)));
            }
            Messages.Run(() => sceneUnloaded?.Invoke(new Scene(scene)));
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
            pendingUnloads.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            untitled = new SceneData { handle = ++nextHandle, name = "Untitled", buildIndex = -1, isLoaded = true };
            loaded.Add(untitled);
            active = untitled;
            loading = null;
            DontDestroyScene = new SceneData { handle = ++nextHandle, name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
        }
    }
}
