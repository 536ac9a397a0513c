/*
 * Drives a chaser that turns to face the player every frame and moves toward them at a speed that
 * grows with the hour of the day. Its model is hidden in scenes listed in ignoreScene. The scene
 * is re-read once setup finishes and on each active-scene change, and visibility is re-checked on
 * each frame when no fade is running. Movement pauses during conversations, while the general UI
 * root is inactive, or while stop is set. Execute handles catching the player: input and the nav
 * agent are halted, a particle and sound play, and after 1.5 seconds the player is warped, the
 * chaser returns to its spawn point and the clock is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UniRx;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class GhostController : MonoBehaviour
{
    public bool stop;

    [SerializeField]
    GameObject modelView;

    [SerializeField]
    public float defaultSpeed;

    [SerializeField]
    float speedIncreaser;

    [SerializeField]
    Vector3 worldPointSpawnPosition;

    [SerializeField]
    GameObject playerDieParticlePrefab;

    [SerializeField]
    ParticleSystem playerDieParticle;

    [SerializeField]
    List<SceneType> ignoreScene;

    /// <summary>
    /// Starts at zero, so the chaser does not move until RecalculateSpeed has been called.
    /// </summary>
    float speed;

    SceneType currentScene = SceneType.Splash;
    [SerializeField]
    AudioClip hauntAudioClip;

    void Start()
    {
        PersistentDataManager.Apply();
        GetComponent<PersistentPositionData>().enabled = false;
        // The scene is first read only once Main reports setup finished; after that it is
        // refreshed by the scene-change event below.
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            SetCurrentScene();
        });

        Main.NavigationManager.OnActiveSceneChanged += (oldScene, newScene) =>
        {
            SetCurrentScene();
        };
    }

    /// <summary>
    /// Deactivates and reactivates in the same call, which fires OnDisable and OnEnable on its
    /// components. It bypasses SetActive(bool), so position and stop are left untouched.
    /// </summary>
    public void ToggleActive()
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    void SetCurrentScene()
    {
        currentScene = Main.NavigationManager.GetActiveScene();
        CheckToActiveModel();
    }

    void CheckToActiveModel()
    {
        var isActiveModel = IsActiveModel();
        modelView.SetActive(isActiveModel);
    }

    bool IsActiveModel()
    {
        return !ignoreScene.Contains(currentScene);
    }

    void Update()
    {
        if (Main.CharacterManager.PlayerMovement != null)
        {
            //Follow to player.
            transform.LookAt(Main.CharacterManager.PlayerMovement.transform.position);
            // While a scene fade runs, the chaser still turns toward the player but neither its
            // visibility nor its position is updated.
            if (Main.NavigationManager.IsSceneFading == false)
            {
                CheckToActiveModel();
                bool isActiveModel = IsActiveModel();
                bool isNotConversationActive = !Main.DialogueSystemController.IsConversationActive;
                bool isGeneralRootActive = Main.UIManager.generalRoot.isActiveAndEnabled;
                bool notStop = !stop;
                // All four conditions must hold. For example, an open conversation alone keeps the
                // chaser frozen even in a scene where its model is shown.
                bool canMove = isActiveModel && isNotConversationActive && isGeneralRootActive && notStop;
                if (canMove)
                {
                    float step = speed * Time.deltaTime; // calculate distance to move
                    // MoveTowards never overshoots, so the chaser stops exactly on the player's
                    // position rather than passing it.
                    transform.position = Vector3.MoveTowards(transform.position, Main.CharacterManager.PlayerMovement.transform.position, step);
                }
            }

        }
    }

    /// <summary>
    /// The position is reset only when the active state actually changes. Calling this with the
    /// current state keeps both the position and stop as they are.
    /// </summary>
    public void SetActive(bool isActive)
    {
        bool preIsActive = gameObject.activeSelf;
        gameObject.SetActive(isActive);

        if (preIsActive != isActive)
        {
            ResetPositionToWorldPointSpawnPosition();
        }
    }

    public void ResetPositionToWorldPointSpawnPosition()
    {
        transform.position = worldPointSpawnPosition;
        // Clearing stop here lets a chaser that was halted move again once it respawns.
        stop = false;
    }

    public void RecalculateSpeed(TimeSpan timeOfDay)
    {
        // Only whole hours count. For example, with defaultSpeed 1 and speedIncreaser 0.5, the
        // time 14:30 gives 1 + 14 × 0.5 = 8, and 14:59 gives the same.
        speed = defaultSpeed + (timeOfDay.Hours * speedIncreaser);
    }

    public void Execute()
    {
        // When stop is set, catching the player does nothing: no particle, no sound and no warp.
        if(stop){
            return;
        }

        Main.CharacterManager.PlayerMovement.handleInput = false;
        Main.CharacterManager.PlayerMovement.agent.isStopped = true;
        MonoSingleton<GameObjectUtil>.Instance.AddChild(Main.CharacterManager.PlayerMovement.gameObject, playerDieParticlePrefab).GetComponent<ParticleSystem>().Play();
		Main.JallalixSoundManager.PlaySound(hauntAudioClip);
        // The warp, the reset to the spawn point (which also clears stop) and TimeSkip(8) all run
        // only after the 1.5 second wait, so the particle and sound play first.
        MonoInstance<CoroutineUtil>.Instance.Wait(1.5f, r =>
         {

             GetComponent<WarpPortalNpcController>().Execute();
             ResetPositionToWorldPointSpawnPosition();
             Main.ClockManager.TimeSkip(8);
         });
    }

}
