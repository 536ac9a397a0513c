using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;
using UnityEngine.EventSystems;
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

    /// <summary>
    /// The game's first scene (Login here, as after the splash), then the named scene holding two warp
    /// portals, so the player spawns at one and the NPCs of the hour are placed.
    /// </summary>
    public static void LoadSceneWithPortals(string sceneName)
    {
        LoadScene("Login");
        LoadScene(sceneName, new Vector3(0, 0, -6), new Vector3(10, 0, -6));
        Engine.Run(1.5f);
    }

    /// <summary>
    /// A press on the scene's ground at that point, which the ground forwards to the player: the player walks there.
    /// </summary>
    public static void ClickGround(Vector3 point)
    {
        var ground = new GameObject("Ground").AddComponent<NavMeshController>();
        var hit = new RaycastResult { gameObject = ground.gameObject, worldPosition = point };
        ground.OnClickDelegate(new PointerEventData(null) { pointerCurrentRaycast = hit });
    }

    /// <summary>
    /// A room with a portal to arrive at, where the player (with the main camera) spawns, once the login
    /// input lock has passed. The general UI root is shown, as while the player walks around.
    /// </summary>
    public static PlayerMovement EnterRoom(string sceneName)
    {
        LoadScene(sceneName, Vector3.zero);
        Engine.Run(1.5f);
        return Main.PlayerManager.PlayerMovement;
    }

    /// <summary>
    /// The room entered; some hours on, the character's schedule has put them there.
    /// </summary>
    public static NpcController Meet(string sceneName, string npcName, double hours = 1)
    {
        EnterRoom(sceneName);
        Main.ClockManager.TimeSkip(hours);
        Engine.Run(1.5f);
        return Main.NpcManager.NpcControllerInSceneList.Single(npc => npc.name == npcName);
    }

    private static NGUIDialogueUI Dialogue => UnityEngine.Object.FindObjectOfType<NGUIDialogueUI>();

    /// <summary>The line the dialogue UI shows.</summary>
    public static string Line => Dialogue.subtitleLabel.text;

    /// <summary>The replies the dialogue UI offers, as their buttons read.</summary>
    public static string[] Replies => Dialogue.ResponseButtons.Select(button => button.GetComponentInChildren<UILabel>().text).ToArray();

    /// <summary>
    /// Talks to the character as the player does: a click on them (the player walks up and the
    /// conversation opens), then each reply in turn.
    /// </summary>
    public static void Talk(NpcController npc, params string[] replies)
    {
        npc.SendMessage("OnClick");
        Engine.Run(1f);
        foreach (string reply in replies)
        {
            Reply(reply);
        }
    }

    /// <summary>Clicks the reply whose button reads the text.</summary>
    public static void Reply(string reply)
    {
        Dialogue.ResponseButtons.Single(button => button.GetComponentInChildren<UILabel>().text == reply).SendMessage("OnClick");
        Engine.Step(2);
    }

    /// <summary>Clicks continue under the line shown.</summary>
    public static void Continue()
    {
        Dialogue.continueButton.SendMessage("OnClick");
        Engine.Step(2);
    }
}
