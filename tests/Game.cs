using System;
using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;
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
        Engine.RunInitializeOnLoadMethods(typeof(Main).Assembly);
    }
}
