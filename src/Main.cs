/*
 * Boots the game's static manager registry: Unity calls Init at startup, which fills one static
 * property per manager, then wires the managers together and builds their data from the Dialogue
 * System master database. SetManagerDependencies runs a fixed order in which later steps read what
 * earlier ones stored. For example, the item pod's key items feed the quest and buff setup, and
 * the NPC and quest pods feed the daily routine. It also hooks scene changes so that each new
 * scene triggers a save check, character spawning and a persistent-data apply. IsFinishSetup turns
 * true only at the very end, and WaitSetupFinishObservable lets other code wait for that.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MainBase
{
    /// <summary>
    /// Set only at the end of SetManagerDependencies and never reset, so once true it stays true.
    /// </summary>
    public static bool IsFinishSetup { get; private set; }

    #region Manager

    public static BuffManager BuffManager { get; private set; }
    public static ButtonManager ButtonManager { get; private set; }
    public static CarManager CarManager { get; private set; }
    public static CharacterManager CharacterManager { get; private set; }
    public static ClockManager ClockManager { get; private set; }
    public static ConserveManager ConserveManager { get; private set; }
    public static DailyRoutineManager DailyRoutineManager { get; private set; }
    public static DayNightManager DayNightManager { get; private set; }
    public static DebugManager DebugManager { get; private set; }
    public static DialogueSystemController DialogueSystemController { get; private set; }
    public static FsEventManager FsEventManager { get; private set; }
    public static GameManager GameManager { get; private set; }
    public static GhostManager GhostManager { get; private set; }
    public static GreenHouseManager GreenHouseManager { get; private set; }
    public static GT200Manager GT200Manager { get; private set; }
    public static ItemManager ItemManager { get; private set; }
    public static LocalizationManager LocalizationManager { get; private set; }
    public static LocationManager LocationManager { get; private set; }
    public static LuaConstantVariableManager LuaConstantVariableManager { get; private set; }
    public static MiniGameManager MiniGameManager { get; private set; }
    public static JallalixSoundManager JallalixSoundManager { get; private set; }
    public static NavigationManager NavigationManager { get; private set; }
    public static NewsManager NewsManager { get; private set; }
    public static NpcManager NpcManager { get; private set; }
    public static PlayerManager PlayerManager { get; private set; }
    public static PopupManager PopupManager { get; private set; }
    public static QuestManager QuestManager { get; private set; }
    public static SaveManager SaveManager { get; private set; }
    public static TradeManager TradeManager { get; private set; }
    public static TutorialManager TutorialManager { get; private set; }
    public static WeatherManager WeatherManager { get; private set; }
    public static WarpPortalManager WarpPortalManager { get; private set; }
    public static UIManager UIManager { get; private set; }

    #endregion

    /// <summary>
    /// With no load type given, Unity runs this after the first scene loads. The steps must stay in
    /// this order, because SetManagerDependencies reads every property that DefineManager assigns.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    public static void Init()
    {
        PlayerPrefsUtil.Init();

        BaseInit();

        DefineManager();

        SetManagerDependencies();
    }

    public static IObservable<Unit> WaitSetupFinishObservable()
    {
        // The micro-coroutine checks once per frame, and the observable finishes as soon as
        // IsFinishSetup is true, on its first check if setup is already done.
        return Observable.FromMicroCoroutine(WaitSetupFinish);
    }

    private static IEnumerator WaitSetupFinish()
    {
        while (!IsFinishSetup)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Each property is passed its own current value along with the type, and the result becomes
    /// the reference that every caller of Main uses.
    /// </summary>
    private static void DefineManager()
    {
        BuffManager = GetManagerComponentFromChild<BuffManager>(BuffManager);
        ButtonManager = GetManagerComponentFromChild<ButtonManager>(ButtonManager);
        CarManager = GetManagerComponentFromChild<CarManager>(CarManager);
        CharacterManager = GetManagerComponentFromChild<CharacterManager>(CharacterManager);
        ClockManager = GetManagerComponentFromChild<ClockManager>(ClockManager);
        ConserveManager = GetManagerComponentFromChild<ConserveManager>(ConserveManager);
        DailyRoutineManager = GetManagerComponentFromChild<DailyRoutineManager>(DailyRoutineManager);
        DayNightManager = GetManagerComponentFromChild<DayNightManager>(DayNightManager);
        DebugManager = GetManagerComponentFromChild<DebugManager>(DebugManager);
        DialogueSystemController = GetManagerComponentFromChild<DialogueSystemController>(DialogueSystemController);
        FsEventManager = GetManagerComponentFromChild<FsEventManager>(FsEventManager);
        GameManager = GetManagerComponentFromChild<GameManager>(GameManager);
        GhostManager = GetManagerComponentFromChild<GhostManager>(GhostManager);
        GreenHouseManager = GetManagerComponentFromChild<GreenHouseManager>(GreenHouseManager);
        GT200Manager = GetManagerComponentFromChild<GT200Manager>(GT200Manager);
        ItemManager = GetManagerComponentFromChild<ItemManager>(ItemManager);
        LocalizationManager = GetManagerComponentFromChild<LocalizationManager>(LocalizationManager);
        LocationManager = GetManagerComponentFromChild<LocationManager>(LocationManager);
        LuaConstantVariableManager = GetManagerComponentFromChild<LuaConstantVariableManager>(LuaConstantVariableManager);
        MiniGameManager = GetManagerComponentFromChild<MiniGameManager>(MiniGameManager);
        JallalixSoundManager = GetManagerComponentFromChild<JallalixSoundManager>(JallalixSoundManager);
        NavigationManager = GetManagerComponentFromChild<NavigationManager>(NavigationManager);
        NewsManager = GetManagerComponentFromChild<NewsManager>(NewsManager);
        NpcManager = GetManagerComponentFromChild<NpcManager>(NpcManager);
        PlayerManager = GetManagerComponentFromChild<PlayerManager>(PlayerManager);
        PopupManager = GetManagerComponentFromChild<PopupManager>(PopupManager);
        QuestManager = GetManagerComponentFromChild<QuestManager>(QuestManager);
        SaveManager = GetManagerComponentFromChild<SaveManager>(SaveManager);
        TradeManager = GetManagerComponentFromChild<TradeManager>(TradeManager);
        TutorialManager = GetManagerComponentFromChild<TutorialManager>(TutorialManager);
        WeatherManager = GetManagerComponentFromChild<WeatherManager>(WeatherManager);
        WarpPortalManager = GetManagerComponentFromChild<WarpPortalManager>(WarpPortalManager);
        UIManager = GetManagerComponentFromChild<UIManager>(UIManager);
    }

    private static void SetManagerDependencies()
    {
        // CameraUtil, JallalixButton and JallalixPopupBase hold their managers in static fields,
        // so one assignment here serves every instance.
        CameraUtil.PermanentRoot = UIManager.permanentRoot.GetComponent<UIRoot>();
        ClockManager.WeatherManager = WeatherManager;
        JallalixButton.ButtonManager = ButtonManager;
        JallalixButton.SoundManager = JallalixSoundManager;
        JallalixPopupBase.PopupManager = PopupManager;

        // The dialogue UI is the UIManager's GameObject, and the quest tracker's container is the
        // tracker panel. LocalizationManager.ChangeLanguage later fetches this same
        // NGUIQuestTracker component.
        DialogueSystemController.displaySettings.dialogueUI = UIManager.gameObject;

        NGUIQuestTracker nGUIQuestTracker = DialogueSystemController.GetComponent<NGUIQuestTracker>();
        nGUIQuestTracker.container = UIManager.questTrackerPanel.transform;
        
        // If the master database lacks any constant, this throws and setup stops here, leaving
        // IsFinishSetup false.
        SetLuaConstantVariable();
        SetUpLunarConsoleDebug();
        // Item setup must come before the quest and buff steps, which both read
        // ItemManager.ItemPod.KeyItemBeanList. The NPC and quest pods must exist before
        // SetupDailyRoutine reads them.
        SetupItemPod();
        SetupLocationPod();
        SetupNpcPod();
        SetupQuestPod(ItemManager.ItemPod.KeyItemBeanList);
        SetTutorialData();
        SetupDailyRoutine();
        SetupBuffPod();
        GreenHouseManager.InitPlantFieldList();
        // Language setup runs after player data, since the first read of CurrentLanguage can fall
        // back to SetToSystemLanguage, which reads PlayerManager.Player.PlayerBean.
        SetupPlayerData();

        SetNavigationManagerEventHandler();
        CharacterManager.SetGenderSuffix();
        CharacterManager.SetMovementSpeed();
        GhostManager.RegisterClock();
        LocalizationManager.SetUpLanguage();
        
        // Patcher runs once all managers and pods exist; if it throws, IsFinishSetup stays false.
        Patch();
        
        IsFinishSetup = true;
    }

    private static void SetLuaConstantVariable()
    {
        LuaConstantVariableManager.SetConstantVariable(DialogueManager.MasterDatabase.variables);
    }

    private static void SetUpLunarConsoleDebug()
    {
        DebugManager.IsDebug = DebugManager.IsDebug;
    }

    public static void SetupItemPod()
    {
        List<Item> list = DialogueManager.MasterDatabase.items;
        // The master item list is split by IsItem: entries with it set become the ItemPod here,
        // and the rest become the QuestPod in SetupQuestPod.
        List<Item> itemList = list.FindAll(item => item.IsItem);
        ItemPod itemPod = ItemPodFactory.Create(itemList);
        itemPod.SetPlayerEquipment();
        ItemManager.SetItemPod(itemPod);
    }

    public static void SetupLocationPod()
    {
        List<Location> list = DialogueManager.MasterDatabase.locations;
        LocationPod locationPod = LocationPodFactory.Create(list);
        LocationManager.SetLocationPod(locationPod);
    }

    public static void CheckToSpawnCharacter(string sceneName)
    {
        // Splash, Login, CreateCharacter and any scene whose name contains "MiniGame" get no
        // spawning. In every other scene, portals are refreshed before the player and the NPCs are
        // placed.
        if (IsSpawnCharacter(sceneName))
        {
            WarpPortalManager.UpdatePortalList();
            PlayerManager.SpawnPlayerOnScene();
            NpcManager.SpawnNpcToNewScene(sceneName);
        }
    }

    private static void SetupNpcPod()
    {
        List<Actor> list = DialogueManager.MasterDatabase.actors;
        // Actors flagged as the player are left out, so the pod holds only non-player actors. It
        // is handed to NpcManager before Map runs.
        List<Actor> actorList = list.FindAll(actor => !actor.IsPlayer);
        NpcPod npcPod = NpcPodFactory.Create(actorList);
        NpcManager.SetNpcPod(npcPod);
        npcPod.Map();
    }

    private static void SetupQuestPod(List<KeyItemBean> keyItemBeanList)
    {
        List<Item> list = DialogueManager.MasterDatabase.items;
        // Takes the entries that SetupItemPod left out, plus the key items that the item pod
        // already built.
        List<Item> itemList = list.FindAll(item => !item.IsItem);
        QuestPod questPod = QuestPodFactory.Create(itemList, keyItemBeanList);
        QuestManager.SetQuestPod(questPod);
    }

    private static void SetupDailyRoutine()
    {
        DailyRoutineManager.RegisterClockManager(NpcManager.NpcPod, QuestManager.QuestPod);
    }

    private static void SetupPlayerData()
    {
        PlayerManager.Init();
    }

    private static void SetTutorialData()
    {
        TutorialManager.CreateTutorialBeanDict();
    }

    public static void SetupBuffPod()
    {
        // Keeps only key items that are PermanentKeyItem. For example, three key items of which
        // one is permanent yield a one-element list, and no key items give BuffManager an empty
        // list.
        List<PermanentKeyItem> permanentKeyItems = ItemManager.ItemPod.KeyItemBeanList
            .FindAll(keyItem => keyItem is PermanentKeyItem)
            .Select(keyItem => keyItem as PermanentKeyItem)
            .ToList();
        BuffManager.CreateBuffBeanDict(permanentKeyItems);
    }

    private static void SetNavigationManagerEventHandler()
    {
        // Runs on every scene change. The clock's per-scene actions are cleared first, then come
        // the new scene's sprite sheets, the save check and the spawning.
        // PersistentDataManager.Apply is handed to CoroutineUtil.Wait last.
        NavigationManager.OnActiveSceneChanged += (oldScene, newScene) =>
        {
            ClockManager.ClearChangeSceneAction();
            
            string sceneName = newScene.name;
            MonoInstance<SpriteSheetManager>.Instance.Init(sceneName);
            CheckToSave(sceneName);
            CheckToSpawnCharacter(sceneName);

            MonoInstance<CoroutineUtil>.Instance.Wait(null, r => PersistentDataManager.Apply());
        };
        
        // NPC walkables are set inactive while the old scene still exists, before it unloads.
        NavigationManager.OnBeforeSceneUnload += NpcManager.SetInactiveAllNpcWalkable;
    }

    private static void CheckToSave(string sceneName)
    {
        // The test is case-sensitive: a scene named "MiniGameFishing" is skipped, but
        // "minigameFishing" is not. Unlike IsSpawnCharacter, this check still saves in Splash and
        // CreateCharacter scenes.
        bool isMiniGameScene = sceneName.Contains("MiniGame");
        bool isLoginScene = sceneName.Equals(SceneType.Login.ToString());
        if (!isMiniGameScene && !isLoginScene)
        {
            // SaveScene is updated before Save runs, so Save sees the scene just entered.
            NavigationManager.SaveScene = NavigationManager.GetActiveScene();
            SaveManager.Save(true);
        }
    }

    private static bool IsSpawnCharacter(string sceneName)
    {
        // Scene names are matched exactly against SceneType member names. If a scene or an enum
        // member is renamed without the other, that scene counts as a spawn scene.
        bool isSplashScene = sceneName.Equals(SceneType.Splash.ToString());
        bool isLoginScene = sceneName.Equals(SceneType.Login.ToString());
        bool isCreateCharacterScene = sceneName.Equals(SceneType.CreateCharacter.ToString());
        bool isMiniGameScene = sceneName.Contains("MiniGame");
        bool isInvalidScene = isSplashScene || isLoginScene || isCreateCharacterScene || isMiniGameScene;
        return !isInvalidScene;
    }

    private static void Patch()
    {
        Patcher patcher = new Patcher();
        patcher.RunPatch();
    }
}
