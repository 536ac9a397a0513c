using System;
using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part for the tests: clean state, then the game's start as the engine runs it.
/// </summary>
public static class Game
{
    public static void Boot()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
        Engine.Reset();
        DialogueManager.ResetAll();
        Engine.SceneLoading += Program.PutSceneController;
        Engine.RunInitializeOnLoadMethods(typeof(Main).Assembly);
    }

    /// <summary>
    /// Loads a scene as the host does (its controller put in) and steps one frame, so that the
    /// controller has started.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Engine.Step();
    }
}
