/*
 * Keeps a history of scene names as mementos and drives Unity scene loading through it. Loading a
 * scene pushes its name onto the caretaker history, and back navigation pops entries; the "active
 * scene name" used by ReloadScene and IsActiveScene is the history's last entry, not Unity's.
 * Loads run as coroutines that raise OnBeforeSceneUnload (except for root loads) and then
 * OnAfterSceneLoaded once LoadSceneAsync finishes. The root object tagged SceneController in the
 * active scene gets OnPause before a normal load and OnResume whenever a scene unloads. Start must
 * run before any navigation call, because it creates the history.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages scene navigation.
/// </summary>
public class NavigationManager : MonoBehaviour
{
    /// <summary>
    /// These are the Dialogue System Lua variable names under which SaveScene and
    /// SaveSceneWarpPortalNumber are kept.
    /// </summary>
    public const string SAVE_SCENE_KEY = "saveScene";
    public const string SAVE_SCENE_WARP_PORTAL_NUMBER_KEY = "saveSceneWarpPortalNumber";

    private NavigationOriginator originator;
    private NavigationCareTaker careTaker;
    /// <summary>
    /// If the first scene Unity loads has one of these names, it is not pushed into history and not
    /// initialized.
    /// </summary>
    private List<SceneType> ignoreScenes = new List<SceneType> { SceneType.Splash, SceneType.Login };

    /// <summary>
    /// Stored as the enum's int value and converted back to the enum on read.
    /// </summary>
    public SceneType SaveScene
    {
        get
        {
            int intVal = DialogueLua.GetVariable(SAVE_SCENE_KEY).AsInt;
            return EnumUtil.ConvertToEnum<SceneType>(intVal);
        }
        set
        {
            DialogueLua.SetVariable(SAVE_SCENE_KEY, (int)value);
        }
    }

    public int SaveSceneWarpPortalNumber
    {
        get
        {
            return DialogueLua.GetVariable(SAVE_SCENE_WARP_PORTAL_NUMBER_KEY).AsInt;
        }
        set
        {
            DialogueLua.SetVariable(SAVE_SCENE_WARP_PORTAL_NUMBER_KEY, value);
        }
    }

    public event Action OnBeforeSceneUnload;
    public event Action OnAfterSceneLoaded;
    public event Action<Scene, Scene> OnActiveSceneChanged;

    public bool IsSceneFading { get; set; }

    /// <summary>
    /// Only root objects are searched with this predicate in GetSceneController, so a tagged child
    /// object is never found.
    /// </summary>
    private System.Predicate<GameObject> findSceneController = delegate (GameObject gameObject)
    {
        return gameObject.CompareTag("SceneController");
    };

    /// <summary>
    /// The history is created here, so navigation methods called before Start have nothing to work
    /// on.
    /// </summary>
    private void Start()
    {
        originator = new NavigationOriginator();
        careTaker = new NavigationCareTaker();

        Scene firstLoadedScene = SceneManager.GetActiveScene();
        InitFirstScene(firstLoadedScene);

        SceneManager.SetActiveScene(firstLoadedScene);
        // Sets the new scene as active again, then forwards both the old and the new scene to
        // OnActiveSceneChanged subscribers.
        SceneManager.activeSceneChanged += delegate (Scene oldScene, Scene newScene)
        {
            SceneManager.SetActiveScene(newScene);
            OnActiveSceneChanged(oldScene, newScene);
        };

        // On every unload, this records the Dialogue System persistent data first. It then sends
        // OnResume to the controller of the scene that is active at that point.
        SceneManager.sceneUnloaded += delegate (Scene scene)
        {
            PersistentDataManager.Record();
            PersistentDataManager.LevelWillBeUnloaded();
            ResumeActiveScene();
        };
    }

    private void InitFirstScene(Scene firstLoadedScene)
    {
        if (IsIgnoreScene(firstLoadedScene) == false)
        {
            AddMemento(firstLoadedScene.name);
            MonoInstance<SpriteSheetManager>.Instance.Init(firstLoadedScene.name);
            Main.CheckToSpawnCharacter(firstLoadedScene.name);
        }
    }

    /// <summary>
    /// Checks IsSceneFading once per frame and completes when it is false; if it is already false,
    /// it completes at once.
    /// </summary>
    public UniRx.IObservable<Unit> WaitIsFadingFinishObservable()
    {
        return Observable.FromMicroCoroutine(WaitIsFadingFinish);
    }

    private IEnumerator WaitIsFadingFinish()
    {
        while (IsSceneFading)
        {
            yield return null;
        }
    }

    public void LoadRootScene(SceneType scene)
    {
        LoadRootScene(scene.ToString());
    }

    public void LoadScene(SceneType scene)
    {
        LoadScene(scene.ToString());
    }

    public void UnlodScene()
    {
        // Drops the current entry, then the target's, which LoadScene pushes again. With history
        // [A, B], this leaves [A] and loads A; the root scene alone stays and is loaded again.
        if (careTaker.GetLastItem() != careTaker.GetFirstItem())
        {
            careTaker.RemoveLastItem();
        }
        string sceneName = careTaker.GetLastItem().GetState();
        careTaker.RemoveLastItem();
        LoadScene(sceneName);
    }

    /// <summary>
    /// The name comes from history, so a reload pushes the same name again: [A] becomes [A, A].
    /// </summary>
    public void ReloadScene()
    {
        LoadScene(GetActiveSceneName());
    }

    /// <summary>
    /// Compares against the last history entry, not Unity's active scene.
    /// </summary>
    public bool IsActiveScene(SceneType scene)
    {
        return GetActiveSceneName() == scene.ToString();
    }

    public SceneType GetActiveScene()
    {
        var sceneName = SceneManager.GetActiveScene().name;
        return EnumUtil.ConvertToEnum<SceneType>(sceneName);
    }

    public GameObject GetActiveSceneController()
    {
        return GetSceneController(SceneManager.GetActiveScene());
    }

    public void PreviousScene()
    {
        // Unlike UnlodScene, this neither pauses nor re-pushes. With history [A, B], this leaves
        // [A] and loads A; the root scene alone stays and is loaded again.
        if (careTaker.GetLastItem() != careTaker.GetFirstItem())
        {
            careTaker.RemoveLastItem();
        }
        string sceneName = careTaker.GetLastItem().GetState();
        StartCoroutine(DoLoadScene(sceneName));
    }

    /// <summary>
    /// The enum value is delivered to the controller's LoadScene handlers through BroadcastMessage.
    /// </summary>
    public void LoadSceneFromActiveSceneController(SceneType type)
    {
        var controller = GetActiveSceneController();
        if (controller)
        {
            controller.BroadcastMessage("LoadScene", type);
        }
    }

    /// <summary>
    /// Clearing the history first makes the target the sole and first entry. This path skips both
    /// the pause and OnBeforeSceneUnload.
    /// </summary>
    private void LoadRootScene(string sceneName)
    {
        careTaker.Clear();
        AddMemento(sceneName);
        StartCoroutine(DoLoadScene(sceneName, LoadSceneMode.Single));
    }

    /// <summary>
    /// The current controller is paused before the push, while it is still the active scene's
    /// controller.
    /// </summary>
    private void LoadScene(string sceneName)
    {
        PauseActiveScene();
        AddMemento(sceneName);
        StartCoroutine(DoLoadScene(sceneName));
    }

    private void AddMemento(string sceneName)
    {
        originator.State = sceneName;
        careTaker.Add(originator.CreateMemento());
    }

    private bool IsActiveScene(string sceneName)
    {
        return GetActiveSceneName() == sceneName;
    }

    private bool IsIgnoreScene(Scene scene)
    {
        return ignoreScenes.Any(ignoreScene => scene.name.Equals(ignoreScene.ToString()));
    }

    /// <summary>
    /// This gives the last pushed name, which can run ahead of Unity's active scene while a load is
    /// still in progress.
    /// </summary>
    private string GetActiveSceneName()
    {
        NavigationMemento memento = careTaker.GetLastItem();
        return memento.GetState();
    }

    private GameObject GetSceneController(Scene scene)
    {
        List<GameObject> rootObjects = new List<GameObject>(scene.GetRootGameObjects());
        return rootObjects.Find(findSceneController);
    }

    private IEnumerator DoLoadScene(string sceneName)
    {
        if (OnBeforeSceneUnload.IsNotNull())
        {
            OnBeforeSceneUnload();
        }

        yield return StartCoroutine(DoLoadScene(sceneName, LoadSceneMode.Single));
    }

    /// <summary>
    /// Single mode replaces every loaded scene. OnAfterSceneLoaded fires only after the async
    /// operation completes.
    /// </summary>
    private IEnumerator DoLoadScene(string sceneName, LoadSceneMode mode)
    {
        yield return SceneManager.LoadSceneAsync(sceneName, mode);

        if (OnAfterSceneLoaded.IsNotNull())
        {
            OnAfterSceneLoaded();
        }
    }

    private void PauseActiveScene()
    {
        BroadcastMessageToActiveSceneController("OnPause");
    }

    private void ResumeActiveScene()
    {
        BroadcastMessageToActiveSceneController("OnResume");
    }

    /// <summary>
    /// If the active scene has no tagged root controller, no message is sent.
    /// </summary>
    private void BroadcastMessageToActiveSceneController(string methodName)
    {
        GameObject controller = GetActiveSceneController();
        if (controller.IsNotNull())
        {
            controller.BroadcastMessage(methodName);
        }
    }
}
