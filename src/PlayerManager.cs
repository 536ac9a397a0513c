/*
 * Creates the player data and spawns the player character at a warp portal in the loaded scene.
 * Init must run first, because it creates the player pod and the gender-to-prefab map that
 * SpawnPlayer reads. SpawnPlayerOnScene does nothing while an object tagged Player exists.
 * Otherwise it picks the saved portal and instantiates the prefab inactive. It then either hands
 * arrival to the portal's bus stop or activates the player, with extra restore steps on the first
 * load.
 */
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    
    public GameObject playerMaleCharacterPrefab;
    public GameObject playerFemaleCharacterPrefab;
    /// <summary>
    /// Init fills this with one entry per gender, so any other gender value has no key and makes
    /// SpawnPlayer throw.
    /// </summary>
    private Dictionary<GenderType, GameObject> dicGenderGameObject;

    public bool isComeWithBus;
    /// <summary>
    /// This is cleared after the first spawn that reaches the non-bus branch. While it is true, a
    /// saved bus stop is ignored, so the first arrival never comes by bus.
    /// </summary>
    public bool isLoadFirstTime = true;
    public PlayerPod Player { get; private set; }
    public PlayerCharacterController PlayerCharacterController { get; private set; }
    public PlayerMovement PlayerMovement { get; private set; }
    
    public void Init()
    {
        Player = new PlayerPod
        {
            PlayerBean = new PlayerBean(string.Empty)
        };

        dicGenderGameObject = new Dictionary<GenderType, GameObject>
        {
            {GenderType.Male, playerMaleCharacterPrefab},
            {GenderType.Female, playerFemaleCharacterPrefab}
        };
    }
    
    public void SpawnPlayerOnScene()
    {
        if (IsPlayerNotExist())
        {
            var warpPortalList = GameObject.FindGameObjectsWithTag("WarpPortal").ToList();
            BusStopController savedBusStop = null;
            // With no tagged portal nothing is spawned and PlayerCharacterController keeps its
            // previous value, null or destroyed with the old scene, so there is nothing to set up.
            if(warpPortalList.Count > 0)
            {
                var warpPortal = GetSavedWarpPortal(warpPortalList);
                var playerObject = SpawnPlayer(warpPortal);
                PlayerCharacterController = playerObject.GetComponent<PlayerCharacterController>();
                savedBusStop = warpPortal.GetComponent<BusStopController>();
            }
            if (!PlayerCharacterController)
            {
                return;
            }

            PlayerMovement = PlayerCharacterController.GetComponent<PlayerMovement>();
            if (savedBusStop && !isLoadFirstTime)
            {
                savedBusStop.ComeWithBus();

                isComeWithBus = true;
            }
            else
            {
                PlayerCharacterController.gameObject.SetActive(true);
                isComeWithBus = false;
                
                if (isLoadFirstTime)
                {
                    // The flag is set here and cleared by the callback passed to
                    // CoroutineUtil.Wait with 1f.
                    PlayerMovement.isComeFromLogin = true;
                    
                    isLoadFirstTime = false;
                    CoroutineUtil.Instance.Wait(1f, x =>
                    {
                        PlayerMovement.isComeFromLogin = false;
                    });

                    // hack fix first load dont update position
                    var positionData = PlayerCharacterController.GetComponent<PersistentPositionData>();
                    // The position component is enabled just for the PersistentDataManager.Apply
                    // call and is turned off again right after it.
                    positionData.enabled = true;
                    PersistentDataManager.Apply();
                    positionData.enabled = false;
                    
                    // Deactivating and then reactivating runs the player's OnDisable and OnEnable
                    // again after the data has been applied.
                    PlayerCharacterController.gameObject.SetActive(false);
                    PlayerCharacterController.gameObject.SetActive(true);
                }
            }
        }
    }
    
    public bool IsPlayerNotExist()
    {
        return !GameObject.FindGameObjectWithTag("Player");
    }

    private GameObject SpawnPlayer(GameObject warpTarget)
    {
        var spawnPoint = GameObjectUtil.Instance.FindChildGameObject(warpTarget, "SpawnPoint");
        
        var spawnLocation = spawnPoint.transform.position;
        var playerObject = Instantiate(dicGenderGameObject[Player.PlayerBean.Gender], spawnLocation, Quaternion.identity);
        // The object is left inactive here. SpawnPlayerOnScene activates it in its non-bus branch,
        // and the bus branch does not activate it itself.
        playerObject.SetActive(false);

        playerObject.transform.rotation = warpTarget.transform.rotation;
        return playerObject;
    }

    private GameObject GetSavedWarpPortal(List<GameObject> warpPortalList)
    {
        var warpPortalNumber = Main.NavigationManager.SaveSceneWarpPortalNumber;
        // Each portal's sourceWarpPortalNumber is compared with the saved number. List.Find yields
        // null when none matches, and the first tagged portal is used instead.
        var warpGameObject = warpPortalList.Find(warp => warp.GetComponent<WarpPortalNpcController>().sourceWarpPortalNumber == warpPortalNumber);

        if (warpGameObject.IsNull())
        {
            warpGameObject = warpPortalList.First();
        }

        return warpGameObject;
    }
}
