/*
 * Spawns the NPCs of the current scene, makes some of them follow the player in a chain, and keeps
 * a pool of wandering extras. SpawnNpcToNewScene clears the per-scene lists, spawns followers
 * first and then every other NPC whose current location names the scene, and registers an hourly
 * clock that repeats the spawn. Each spawned NPC also gets its own hourly clock, which moves it to
 * its end-hour location or walks it out of the scene. A daily clock registered in Start releases
 * the listed followers whose quests are no longer active. The pool part picks random unscheduled
 * extras to walk during the day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.AI;


public class NpcManager : MonoBehaviour {
    /// <summary>
    /// Maps an NPC name to the quests during which it may follow. Every quest name here must be a
    /// key of the quest pod's dictionary, because CheckAndStopFollower looks them up with the
    /// indexer, which throws KeyNotFoundException on a missing key. NPCs not listed here are never
    /// released by the daily check.
    /// </summary>
    private Dictionary<string, List<string>> npcFollowingQuests = new Dictionary<string, List<string>> {
        { "sister", new List<string> {"quest_mom_3", "daily_mom_7"}},
        { "fern", new List<string> {"daily_sommaisergeant_4", "daily_drkhamthorn_1", "daily_drkhamthorn_5", "quest_drkhamthorn_3" }},
        { "mon", new List<string> {"daily_drkhamthorn_3" }},
        { "upin", new List<string> {"daily_drkhamthorn_7" }},
    };
    public const string NPC_RESOURCE_PATH = "Prefabs/Npc";
        
    /// <summary>
    /// Template instantiated for every scheduled NPC and for every follower created at the player's
    /// position.
    /// </summary>
    [SerializeField]     
    private NpcController npcPrefab;

    /// <summary>
    /// Kept sorted by followPriority, ascending; SetTargetFollowAllNpc chains followers in this
    /// order, so the first entry hooks onto the player.
    /// </summary>
    public List<NpcController> NpcControllerOfFollowList { get; private set; }

    private string sceneName;
    
    /// <summary>
    /// Holds the hourly destroy clock of each NPC spawned in this scene, keyed by bean name, so
    /// StartFollow can cancel the clock of an NPC that becomes a follower.
    /// </summary>
    private Dictionary<string,ActionClockBean> npcRegistorToDestroyActionClockDict;

    /// <summary>
    /// Registers a day-interval clock whose action ignores both times and only runs the follower
    /// quest check.
    /// </summary>
    public void RegisterClockCheckQuestFollow() {
        Action<DateTime, DateTime> checkToRemoveFollower = (currentTime, oldTime) => {
            CheckAndStopFollower();
        };

        ActionClockBean actionClock = new ActionClockBean(
            checkToRemoveFollower,
            TimeIntervalType.Day,
            false
        );
        
        Main.ClockManager.AddActionClock(actionClock);
    }

    public void CheckAndStopFollower() {
        var questBeanDict = Main.QuestManager.QuestPod.QuestBeanDict;

        // ToList iterates a copy of the pairs. List.Find returns the first quest name whose state
        // is Active, or null when none is, and null counts as empty. For example, when
        // "daily_drkhamthorn_3" is not Active, "mon" is stopped. StopFollow runs, and saves, for
        // each listed NPC with no active quest, whether or not it was following.
        npcFollowingQuests.ToList().ForEach(npcKvp => {
            string activeFollowQuest = npcKvp.Value.Find(questName => {
                return questBeanDict[questName].QuestState == QuestState.Active;
            });

            if (activeFollowQuest.IsNullOrEmpty()) {
                StopFollow(npcKvp.Key);
            }
        });
    }

    /// <summary>
    /// The follow flag is set before the scene check. In an exception scene the NPC is not placed,
    /// but it still follows again when SpawnFollowNpcs runs in a later scene.
    /// </summary>
    public void StartFollow(string npcName) {
        var npcBeanOfSelect = NpcPod.NpcBeanDict[npcName];
        npcBeanOfSelect.IsFollow = true;

        if(npcBeanOfSelect.FollowBean.followerExceptionScenes.Contains(sceneName)) {
            return;
        }

        var npcControllerOfSelect = GetOrCreateNpcController(npcName, npcBeanOfSelect);
        // Without this, the NPC's hourly destroy clock could walk the new follower out of the
        // scene once its schedule no longer matches.
        CheckToRemoveDestroyActionClock(npcName);

        // Calling StartFollow twice for one NPC adds no second entry, but it still re-chains all
        // followers.
        if (!NpcControllerOfFollowList.Contains(npcControllerOfSelect)) {
            NpcControllerOfFollowList.Add(npcControllerOfSelect);
            // OrderBy is a stable sort, so followers with equal priority keep the order in which
            // they were added.
            NpcControllerOfFollowList = NpcControllerOfFollowList
                .OrderBy(x => x.NpcBean.FollowBean.followPriority)
                .ToList();
        }

        SetTargetFollowAllNpc();
    }

    /// <summary>
    /// Clears the follow flag even if the NPC is not in this scene, takes it out of the scene only
    /// if it follows here, then saves so the release persists.
    /// </summary>
    public void StopFollow(string npcName) {
        var npcBeanOfSelect = NpcPod.NpcBeanDict[npcName];
        npcBeanOfSelect.IsFollow = false;

        // Matches on the GameObject name, which CreateNpc sets to the bean name. Unity's bool
        // check on the controller treats a missing or destroyed object as false.
        NpcController npcControllerToDestroy = NpcControllerInSceneList.Find(x => x.name == npcName);

        // An NPC that is in the scene but not following is left in place; only its flag changes.
        if (npcControllerToDestroy && NpcControllerOfFollowList.Contains(npcControllerToDestroy)) {
            NpcControllerOfFollowList.Remove(npcControllerToDestroy);
            NpcControllerInSceneList.Remove(npcControllerToDestroy);
            Destroy(npcControllerToDestroy.gameObject);
            // The remaining followers are re-chained. SpawnNpcs then lets the released NPC, which
            // is now neither following nor in the scene list, reappear at its scheduled location
            // if that location is this scene.
            SetTargetFollowAllNpc();
            SpawnNpcs();
        }

        Main.SaveManager.Save();
    }

    /// <summary>
    /// Aggregate threads the hook target through the list. With followers A (priority 0) and B
    /// (priority 1), A hooks to the player and B hooks to A. On every call, each follower is also
    /// moved 2 units back along its own forward direction. The fold's return value is discarded, so
    /// only these side effects matter.
    /// </summary>
    private void SetTargetFollowAllNpc() {
        Main.CharacterManager.TriggerMovementSpeed();

        var playerGameObject = Main.CharacterManager.PlayerMovement.gameObject;

        NpcControllerOfFollowList.Aggregate(playerGameObject, (target, npcController) => {
            var npcFollower = npcController.GetComponent<NpcFollowBehaviour>();
            var npcTransform = npcController.transform;
            npcTransform.position = npcTransform.position - npcTransform.forward * 2f;

            npcFollower.Hook(target);

            return npcController.gameObject;
        });
    }

    /// <summary>
    /// Selects followers not excluded from this scene that have no controller in the scene yet. The
    /// Join on Name works only as a filter, keeping the follow bean. Each selected NPC then goes
    /// through StartFollow.
    /// </summary>
    private void SpawnFollowNpcs() {
        var npcBeanListOfSelect = NpcPod.NpcBeanList.FindAll(x => 
            x.IsFollow && 
            x.FollowBean.followerExceptionScenes.All(y => y != sceneName)
        );

        var npcBeanOfNotSpawnList = GetNpcBeanNotSpawnList();

        var npcBeanOfFollowList = npcBeanListOfSelect.Join(npcBeanOfNotSpawnList, 
            npcBeanOfFollow => npcBeanOfFollow.Name, 
            npcBeanOfNotSpawn => npcBeanOfNotSpawn.Name, 
            (npcBeanOfFollow, npcBeanOfNotSpawn) => npcBeanOfFollow).ToList();

        npcBeanOfFollowList.ForEach(npcBeanOfFollow => {
            StartFollow(npcBeanOfFollow.Name);
        });
    }

    /// <summary>
    /// Looks the NPC up by NpcBean.Name, whereas StopFollow matches on the GameObject name. A new
    /// NPC is placed at the player's position and rotation with a ForeverCondition location, and it
    /// is hidden when the player arrived by bus. Both new and existing controllers get layer 17,
    /// and the carving obstacle that CreateNpc adds is switched off.
    /// </summary>
    private NpcController GetOrCreateNpcController(string npcName, NpcBean selectNpcBean) {
        var findNpcCtrl = NpcControllerInSceneList.Find(npcCtrl => npcCtrl.NpcBean.Name == npcName);
        NpcController npcController;

        if (!findNpcCtrl) {
            var mapLocationConditionBean = GetNpcMapLocatoinConditionBean();
            
            npcController = CreateNpc(selectNpcBean, mapLocationConditionBean);
            if (Main.PlayerManager.isComeWithBus) {
                npcController.gameObject.SetActive(false);
            }
            
            NpcControllerInSceneList.Add(npcController);
        } else {
            npcController = findNpcCtrl;
        }

        npcController.gameObject.layer = 17;
        npcController.GetComponent<NavMeshObstacle>().enabled = false;

        return npcController;
    }

    private void CheckToRemoveDestroyActionClock(string npcName) {
        if (npcRegistorToDestroyActionClockDict.ContainsKey(npcName)) {
            ActionClockBean actionClock = npcRegistorToDestroyActionClockDict[npcName];
            Main.ClockManager.RemoveActionClock(actionClock);
        }
    }

    private MapLocationConditionBean GetNpcMapLocatoinConditionBean() {
        var mapLocationBean = GetPlayerToMapLocationBean();

        return new MapLocationConditionBean(
            mapLocationBean,
            new ForeverCondition()
        );
    }

    private MapLocationBean GetPlayerToMapLocationBean() {
        var player = Main.CharacterManager.PlayerMovement;
        var playerTransform = player.transform;
        var playerPos = playerTransform.position;
        var playerRot = playerTransform.rotation;

        return new MapLocationBean(
            string.Empty,
            playerPos, 
            playerRot
        );
    }

    public NpcPod NpcPod { get; private set; }

    public List<NpcController> NpcControllerInSceneList {get; private set;}

    /// <summary>
    /// All lists are created here rather than at their declarations; calling any method that uses
    /// them before Awake would hit null lists.
    /// </summary>
    private void Awake() {
        NpcControllerInSceneList = new List<NpcController>();
        NpcControllerOfFollowList = new List<NpcController>();
        npcRegistorToDestroyActionClockDict = new Dictionary<string, ActionClockBean>();
        CreatePool();
        walkableNpcWalkControllerList = new List<NpcWalkController>();
        spawnedNpcWalkControllerList = new List<NpcWalkController>();
        walkingNpcWalkControllerList = new List<NpcWalkController>();
    }

    private void Start() {
        RegisterClockCheckQuestFollow();
    }

    public void SetNpcPod(NpcPod npcPod) {
        NpcPod = npcPod;
    }

    /// <summary>
    /// The order matters. Clearing first keeps GetNpcBeanNotSpawnList from seeing the previous
    /// scene's controllers. The previous scene's destroy clocks leave only the dictionary, not
    /// ClockManager. Each call registers one more hourly spawn clock.
    /// </summary>
    public void SpawnNpcToNewScene(string sceneName) {
        this.sceneName = sceneName;

        NpcControllerInSceneList.Clear();
        npcRegistorToDestroyActionClockDict.Clear();
        NpcControllerOfFollowList.Clear();

        RegisterClockManagerToSpawnNpcsMatchCondition();

        SpawnNpcs();
        SpawnPoolWalkableNpc();
    }

    private void RegisterClockManagerToSpawnNpcsMatchCondition() {
        Action<DateTime, DateTime> spawn = (currentTime, oldTime) => {
            SpawnNpcs();
        };

        ActionClockBean actionClock = new ActionClockBean(
            spawn,
            TimeIntervalType.Hour,
            true
        );

        Main.ClockManager.AddActionClock(actionClock);
    }

    /// <summary>
    /// Followers are spawned first, so they are already in the scene list and excluded from the
    /// scheduled pass. Then each remaining non-following NPC is created only if its current
    /// location name equals sceneName. For example, a bean whose location is "Market" spawns only
    /// when sceneName is "Market".
    /// </summary>
    public void SpawnNpcs() {
        SpawnFollowNpcs();
        var currentToCheckConditionBean = ToCheckConditionCreator.GetCurrentToCheckConditionBean();
        var npcBeanOfNotSpawnList = GetNpcBeanNotSpawnList();

        var newSpawnNpcControllers = npcBeanOfNotSpawnList.Aggregate(new List<NpcController>(),(list, npcBean) => {
            if (!npcBean.IsFollow) {
                var mapLocationCondition = npcBean.CurrentMapLocationConditionBean;
                var sameLocation = IsSameLocaiton(mapLocationCondition);

                if (sameLocation) {
                    var npcController = CreateNpc(npcBean, mapLocationCondition);
                    list.Add(npcController);
                }
            }
            return list;
        });

        NpcControllerInSceneList.AddRange(newSpawnNpcControllers);

        // This batch's destroy clocks join those of the NPCs spawned earlier in the scene.
        RegisterClockManagerToDestory(newSpawnNpcControllers);
    }

    private bool IsSameLocaiton(MapLocationConditionBean currentMapLocationConditionBean) {
        return currentMapLocationConditionBean.MapLocationBean.Location == sceneName;
    }

    /// <summary>
    /// Enumerable.Except compares NpcBean instances with their equality and also drops duplicates
    /// from the result.
    /// </summary>
    private List<NpcBean> GetNpcBeanNotSpawnList() {
                var npcBeanListOfSpawned = NpcControllerInSceneList.Select(npcController => npcController.NpcBean).ToList();
        return NpcPod.NpcBeanList.Except(npcBeanListOfSpawned).ToList();
    }

    /// <summary>
    /// Returns, in list order, the location conditions of an NPC that are QuestConditions; the
    /// result is empty when there are none.
    /// </summary>
    public static List<MapLocationConditionBean> FindAllIsQuestCondition(NpcBean npcBean) {
        return npcBean.MapLocationConditionBeanList.FindAll(locationCondition => locationCondition.Condition is QuestCondition);
    }

    /// <summary>
    /// The appearance child must be added before the behaviours, because AddBehaviourComponentToNpc
    /// reads the Animator from Avatar, which the appearance step assigns.
    /// </summary>
    private NpcController CreateNpc(NpcBean npcBean, MapLocationConditionBean mapLocationCondition) {
        var npcController = InstantiateNpc(mapLocationCondition.MapLocationBean);

        SetupNpcControllerToNpc(npcController, npcBean, mapLocationCondition);
        AddNpcAppearanceToChild(npcController, npcBean.Name);
        AddBehaviourComponentToNpc(npcBean, npcController.gameObject);

        npcController.name = npcBean.Name;
        return npcController;
    }

    private NpcController InstantiateNpc(MapLocationBean mapLocationBean) {
        return Instantiate(npcPrefab, mapLocationBean.Position, mapLocationBean.Rotation);
    }

    private void AddNpcAppearanceToChild(NpcController npcController, string npcName) {
        // Resolves, for example, "sister" to "Prefabs/Npc/sister" under a Resources folder.
        string resourcePath = $"{NPC_RESOURCE_PATH}/{npcName}";
        GameObject prefab = Resources.Load<GameObject>(resourcePath);
        if (prefab != null) {
            GameObject childInstance = MonoSingleton<GameObjectUtil>.Instance.AddChild(npcController.gameObject, prefab);

            npcController.Avatar = childInstance;
        }
        else {
            Debug.LogError("Prefab not found: " + npcName);
        }
    }

    private static void SetupNpcControllerToNpc(NpcController npcController, NpcBean npcBean, MapLocationConditionBean mapLocationCondition) {
        npcController.NpcBean = npcBean;
        npcController.CurrentMapLocationConditionBean = mapLocationCondition;     
    }

    /// <summary>
    /// Every NPC gets friend points, an animation controller and a carving NavMeshObstacle. The
    /// other behaviours are added only when the bean carries their data.
    /// </summary>
    private void AddBehaviourComponentToNpc(NpcBean npcBean, GameObject npcGameObject) {
        npcGameObject.AddComponent<FriendPointBehaviour>();
        CheckToAddGiveBehaviour(npcBean, npcGameObject);
        CheckToAddBuyShopBehaviour(npcBean, npcGameObject);
        CheckToAddSaleShopBehaviour(npcBean, npcGameObject);
        CheckToAddMiniGameBehaviour(npcBean, npcGameObject);
        CheckToAddFollowBehaviour(npcBean, npcGameObject);

        CharacterAnimationController animationController = npcGameObject.AddComponent<CharacterAnimationController>();
        animationController.animator = npcGameObject.GetComponent<NpcController>().Avatar.GetComponent<Animator>();

        npcGameObject.AddComponent<NavMeshObstacle>().
            carving = true;
    }

    private void CheckToAddGiveBehaviour(NpcBean npcBean, GameObject npcGameObject) {
        if (npcBean.GiveBehaviour.IsNotNull()) {
            npcGameObject.AddComponent<NpcGiveBehaviour>();
        }
    }

    private void CheckToAddBuyShopBehaviour(NpcBean npcBean, GameObject npcGameObject) {
        if (npcBean.BuyShopBehaviour.IsNotNull()) {
            var buyShopBehaviour = npcGameObject.AddComponent<NpcBuyShopBehaviour>();
            buyShopBehaviour.IsEquipmentPanel = npcBean.BuyShopBehaviour.isEquipmentPanel;
            buyShopBehaviour.TitleName = npcBean.BuyShopBehaviour.titleName;
        }
    }

    private void CheckToAddSaleShopBehaviour(NpcBean npcBean, GameObject npcGameObject) {
        if (npcBean.SaleShopBehaviour.IsNotNull()) {
            npcGameObject.AddComponent<NpcSaleShopBehaviour>();
        }
    }

    private void CheckToAddMiniGameBehaviour(NpcBean npcBean, GameObject npcGameObject) {
        if (npcBean.MiniGameBehaviour.IsNotNull()) {
            npcGameObject.AddComponent<NpcMiniGameBehaviour>();
        }
    }

    private void CheckToAddFollowBehaviour(NpcBean npcBean, GameObject npcGameObject) {
        if (npcBean.FollowBean.IsNotNull()) {
            npcGameObject.AddComponent<NpcFollowBehaviour>();
        }
    }

    /// <summary>
    /// One hourly clock per newly spawned NPC, keyed by NPC name beside the earlier batches' clocks;
    /// a respawned NPC's entry is replaced.
    /// </summary>
    private void RegisterClockManagerToDestory(List<NpcController> newSpawnNpcControllers) {
        npcRegistorToDestroyActionClockDict = newSpawnNpcControllers.Aggregate(npcRegistorToDestroyActionClockDict, (dict, npcController) => {
            var npcBean = npcController.NpcBean;
            ActionClockBean actionClock = new ActionClockBean(
                TimeIntervalType.Hour,
                true
            );

            // The action needs the clock itself to remove it, so the clock is built without an
            // action and the action is attached afterwards.
            actionClock.Action = GetCheckToRemoveAction(npcController, actionClock);

            Main.ClockManager.AddActionClock(actionClock);
            dict[npcBean.Name] = actionClock;

            return dict;
        });
    }

    /// <summary>
    /// Runs every hour for one NPC. While its current location condition matches the current time,
    /// nothing happens. Otherwise only the end-hour location's name decides the outcome. If it
    /// names this scene, the NPC stays and adopts it. If not, the clock removes itself, and the NPC
    /// leaves the scene list, so a later SpawnNpcs can recreate it, and walks away.
    /// </summary>
    private Action<DateTime, DateTime> GetCheckToRemoveAction(NpcController npcController, ActionClockBean actionClock) {
        return (currentTime, oldTime) => {
            var currentToCheckConditionBean = ToCheckConditionCreator.GetCurrentToCheckConditionBean();
            MapLocationConditionBean mapLocationCondition = npcController.CurrentMapLocationConditionBean;

            if (!mapLocationCondition.IsMatchCondition(currentToCheckConditionBean)) {
                var endHourToCheckConditionBean = ToCheckConditionCreator.GetEndHourToCheckConditionBean();
                MapLocationConditionBean endHourMapLocationConditionBean = npcController.NpcBean.EndHourMapLocationConditionBean;
                var isMatchConditionOfEndHour = endHourMapLocationConditionBean.IsMatchCondition(endHourToCheckConditionBean);

                bool sameLocation = IsSameLocaiton(endHourMapLocationConditionBean);
                if (sameLocation) {
                    npcController.CurrentMapLocationConditionBean = endHourMapLocationConditionBean;
                }
                else {
                    Main.ClockManager.RemoveActionClock(actionClock);
                    NpcControllerInSceneList.Remove(npcController);
                    
                    npcController.WalkToDestroy();
                }
            }
        };
    }

    [SerializeField] private Transform poolParent;
    public const string NPCWALKING_RESOURCE_PATH = "Prefabs/NpcWalking";
    private Transform warpPointPosition;
    /// <summary>
    /// Number of wandering extras started per scene, from 0 to 3.
    /// </summary>
    [SerializeField] [Range(0, 3)] private int rangeNpcWalkable;
    private List<NpcWalkController> walkableNpcWalkControllerList;
    private List<NpcWalkController> spawnedNpcWalkControllerList;
    private List<NpcWalkController> walkingNpcWalkControllerList;
    /// <summary>
    /// Only NPCs with these bean names can become wandering extras.
    /// </summary>
    private List<string> npcNameList = new List<string>(){
        "meena",
        "meatseller",
        "papron",
        "jom",
        "joe",
        "kit",
        "postman",
        "lola",
        "carpenter",
        "jejoy",
        "neng",
        "nurse",
        "ruffian",
        "sean",
        "ticketboy"
    };
    /// <summary>
    /// In these scenes no wanderers are spawned.
    /// </summary>
    public List<SceneType> ignoreScenes = new List<SceneType>(){
        SceneType.Splash,
        SceneType.Login,
        SceneType.CreateCharacter,
        SceneType.PlayerHouse,
        SceneType.PlayerBedRoom,
        SceneType.PlayerLivingRoom,
        SceneType.EndScene
    };

    public void CreatePool() {
        poolParent = MonoSingleton<WalkablePooling>.Instance.gameObject.transform;
    }

    /// <summary>
    /// The scene comes from NavigationManager, not from sceneName, and it is matched to location
    /// names by its enum name. First throws if no portal is listed. The candidates are the named
    /// NPCs with no location entry in this scene at all, in any time slot.
    /// </summary>
    public void SpawnPoolWalkableNpc() {
        SceneType currentLocationSceneType = Main.NavigationManager.GetActiveScene();

        if (ignoreScenes.Contains(currentLocationSceneType)) {
            return;
        }

        warpPointPosition = Main.WarpPortalManager.PortalWithoutExceptList.First().transform;
        MapLocationConditionBean mapLocationConditionBean = GetLocationConditionBean();

        string currentLocationSceneName = currentLocationSceneType.ToString();
        // Uses Enumerable.Except, so the filter compares beans with their equality and drops
        // duplicates from the candidates.
        var npcBeanScheduledInScene = NpcPod.NpcBeanList.FindAll(npcBean => npcBean.MapLocationConditionBeanList.Any(x => x.MapLocationBean.Location == currentLocationSceneName));
        walkableNpcWalkControllerList = NpcPod.NpcBeanList
            .FindAll(npcBean => npcNameList.Any(npcBean.Name.Equals))
            .Except(npcBeanScheduledInScene)
            .Select(npcBean => {
                return CreateNpcWalking(npcBean, mapLocationConditionBean);
            })
            .ToList();

        // Every candidate walker, new or reused, is reparented under the pool's transform.
        walkableNpcWalkControllerList.ForEach(npcMovement => {
            npcMovement.transform.parent = poolParent;
        });

        StartRandomWalkable();
    }

    /// <summary>
    /// Walkers are reused across scenes: each bean gets at most one walker object, found by
    /// reference. A reused walker is not moved to the new warp point here.
    /// </summary>
    private NpcWalkController CreateNpcWalking(NpcBean npcBean, MapLocationConditionBean mapLocationCondition) {
        NpcWalkController npcController = spawnedNpcWalkControllerList.Find(x => x.npcBean == npcBean);

        if (!npcController) {
            npcController = InstantiateNpcWalkingObject(npcBean, mapLocationCondition.MapLocationBean);

            npcController.name = npcBean.Name;
            spawnedNpcWalkControllerList.Add(npcController);
        }

        return npcController;
    }

    private void InstantiateNpcWalking(NpcBean npcBean, NpcWalkController npcObject) {
        string resourcePath = $"{NPC_RESOURCE_PATH}/{npcBean.Name}";
        GameObject prefab = Resources.Load<GameObject>(resourcePath);
        
        if (prefab != null) {
            MonoSingleton<GameObjectUtil>.Instance.AddChild(npcObject.gameObject, prefab);
        }
        else {
            Debug.LogError("Prefab not found: " + npcBean.Name);
        }
    }

    private NpcWalkController InstantiateNpcWalkingObject(NpcBean npcBean, MapLocationBean mapLocationBean){
        // Loads the shared walker template on every call and then attaches the appearance from
        // Prefabs/Npc/<name>. Unlike CreateNpc, it assigns no Avatar.
        NpcWalkController prefab = Resources.Load<NpcWalkController>(NPCWALKING_RESOURCE_PATH);

        NpcWalkController npc = Instantiate(prefab, mapLocationBean.Position, mapLocationBean.Rotation);

        npc.name = npcBean.Name;
        npc.npcBean = npcBean;
        InstantiateNpcWalking(npcBean, npc);

        return npc;
    }

    private MapLocationConditionBean GetLocationConditionBean() {
        MapLocationBean mapLocationBean = new MapLocationBean(string.Empty, warpPointPosition.position, Quaternion.identity);

        return new MapLocationConditionBean(
            mapLocationBean,
            new ForeverCondition()
        );
    }

    private void StartRandomWalkable() {
        // Calls RandomNpcWalkable rangeNpcWalkable times. For example, a value of 2 starts up to
        // two distinct walkers, fewer at night or when candidates run out.
        Enumerable.Range(0, rangeNpcWalkable).ToList().ForEach(i => RandomNpcWalkable());
    }

    public void ReRandomNpcWalkable(NpcWalkController npcMovement) {
        // The new pick happens before the finished walker leaves the walking list, so that walker
        // cannot be picked again immediately.
        RandomNpcWalkable();
        walkingNpcWalkControllerList.Remove(npcMovement);
    }

    public void RandomNpcWalkable() {
        if (Main.ClockManager.IsDay) {
            // Ordering by fresh Guids shuffles the idle candidates; First then takes a random one.
            // Nothing starts at night.
            var npcMovementList = walkableNpcWalkControllerList.Except(walkingNpcWalkControllerList).OrderBy(x => Guid.NewGuid());

            if (npcMovementList.IsNotNullOrEmpty()) {
                NpcWalkController selectedNpcMovement = npcMovementList.First();

                walkingNpcWalkControllerList.Add(selectedNpcMovement);
                selectedNpcMovement.Init();
            }
        }
    }

    public void SetInactiveAllNpcWalkable() {
        // With the candidate list empty, RandomNpcWalkable picks nothing until
        // SpawnPoolWalkableNpc runs again. The walker objects stay in spawnedNpcWalkControllerList
        // for reuse.
        walkableNpcWalkControllerList.Clear();
        
        walkingNpcWalkControllerList.ForEach(x => {
            x.gameObject.SetActive(false); 
        });
        
        walkingNpcWalkControllerList.Clear();
    }
}
