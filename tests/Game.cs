using System;
using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests: clean state, then the first scene and the game's start as the engine runs them.
/// </summary>
public static class Game
{
    /// <summary>
    /// A new run of the program; a restart keeps the game that the last run saved.
    /// </summary>
    public static void Boot(bool restart = false)
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        // The news download goes to a closed port on this machine unless a test serves it.
        if (Environment.GetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE") == null)
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE", "127.0.0.1:9");
        }
        string savedGame = PlayerPrefs.GetString("savedgame");
        Engine.Reset();
        if (restart)
        {
            PlayerPrefs.SetString("savedgame", savedGame);
        }
        DialogueManager.ResetAll();
        // A new run of the program starts with the game's statics unset, as after Unity's domain reload.
        typeof(Main).GetProperty(nameof(Main.IsFinishSetup)).SetValue(null, false);
        Engine.SceneLoading += PutScene;
        // As in Unity, the game's start runs once the first scene has loaded, before its first frame.
        SceneManager.LoadScene(SceneType.Splash.ToString());
        Engine.RunInitializeOnLoadMethods(typeof(Main).Assembly);
        Engine.Step();
    }

    /// <summary>
    /// The host's scene controller, laid out from tests/Scenes where a job needs what the scene holds;
    /// the scene's warp portals stand beside the controller, as in the game's scenes.
    /// </summary>
    private static void PutScene(Scene scene)
    {
        Program.PutSceneController(scene);
        foreach (GameObject controller in GameObject.FindGameObjectsWithTag(MirynConstants.TAG_SCENE_CONTROLLER))
        {
            foreach (Transform child in controller.GetComponentsInChildren<Transform>(true))
            {
                if (child.CompareTag(MirynConstants.TAG_WARP_PORTAL))
                {
                    child.SetParent(null, true);
                }
            }
        }
    }

    /// <summary>
    /// Loads a scene as the host does (its controller put in), with warp portals standing at the
    /// given places (where the player arrives and NPCs come and go), and steps one frame, so that
    /// the controller has started.
    /// </summary>
    public static void LoadScene(string sceneName, params Vector3[] portals)
    {
        Action<Scene> putPortals = scene =>
        {
            foreach (Vector3 place in portals)
            {
                UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/World/WarpPortal"), place, Quaternion.identity);
            }
        };
        Engine.SceneLoading += putPortals;
        SceneManager.LoadScene(sceneName);
        Engine.SceneLoading -= putPortals;
        Engine.Step();
    }
}
