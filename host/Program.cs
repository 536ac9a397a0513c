// The host example: plays the engine's part for the game headless. It runs the game's
// [RuntimeInitializeOnLoadMethod] methods, loads the first scene, puts each loaded scene's root
// controller in and runs game time, printing each scene change and the game's log.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string firstScene = args.Length > 0 ? args[0] : SceneType.Splash.ToString();
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10f;

        Engine.SceneLoading += PutSceneController;
        SceneManager.activeSceneChanged += (oldScene, newScene) =>
            Console.WriteLine($"[host] scene: {oldScene.name} -> {newScene.name}");

        // As in Unity, the game's start runs once the first scene has loaded.
        SceneManager.LoadScene(firstScene);
        Engine.RunInitializeOnLoadMethods(typeof(Main).Assembly);
        Engine.Run(seconds);
        DateTime clock = global::Main.ClockManager.CurrentTime;
        Console.WriteLine($"[host] {Time.time:0.0} s of game time, scene {SceneManager.GetActiveScene().name}, " +
            $"game clock {clock:yyyy-MM-dd HH:mm}");
        return 0;
    }

    /// <summary>
    /// A scene file is not written: its root controller comes in as a blank prefab of the scene's
    /// controller class, tagged SceneController.
    /// </summary>
    public static void PutSceneController(Scene scene)
    {
        Type type = FindControllerType(scene.name);
        if (type == null)
        {
            Console.WriteLine($"[host] no controller class for scene {scene.name}");
            return;
        }

        var prefab = (Component)Resources.Load("Scenes/" + scene.name, type);
        prefab.gameObject.tag = MirynConstants.TAG_SCENE_CONTROLLER;
        UnityEngine.Object.Instantiate(prefab).gameObject.name = scene.name;
    }

    private static Type FindControllerType(string sceneName)
    {
        string[] candidates =
        {
            sceneName + "SceneController",
            sceneName.Replace("MiniGame", "") + "SceneController",
            sceneName + "DistrictSceneController",
            sceneName.Replace("Temple", "") + "Controller",
        };
        foreach (string name in candidates)
        {
            Type type = typeof(Main).Assembly.GetType(name);
            if (type != null)
            {
                return type;
            }
        }
        return null;
    }
}
