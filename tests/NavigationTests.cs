/*
 * Checks the game's scene flow from the splash screen through login, character creation, portals
 * and the bus. Each test boots the game and loads a scene, then sends OnClick messages or calls
 * NavigationManager directly. It then advances the engine and asserts the active scene, the saved
 * scene and what has spawned. PutPortal and PutBusStop add handlers to Engine.SceneLoading, so
 * they must be called before the load they target. SceneChild only works once a scene controller
 * is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NavigationTests
{
    /// <summary>
    /// transform.Find returns null for a path that is not there, so a wrong path throws on the
    /// .gameObject access instead of returning null.
    /// </summary>
    private static GameObject SceneChild(string path)
    {
        return Main.NavigationManager.GetActiveSceneController().transform.Find(path).gameObject;
    }

    [Fact]
    public void SplashShowsEachLogoThenLoadsLogin()
    {
        Game.Boot();
        Game.LoadScene("Splash");
        GameObject logo1 = SceneChild("Logo1");
        GameObject logo2 = SceneChild("Logo2");

        // Three checkpoints: after Run(2) only Logo1 is on, after Run(3.5) Logo2 has replaced it,
        // and after Run(5) the splash has handed off to Login.
        Engine.Run(2f);
        Assert.True(logo1.activeSelf);
        Assert.False(logo2.activeSelf);

        Engine.Run(3.5f);
        Assert.False(logo1.activeSelf);
        Assert.True(logo2.activeSelf);

        Engine.Run(5f);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoginStartsANewGameOrContinuesFromTheSavedScene()
    {
        Game.Boot();
        Game.LoadScene("Login");
        // No character has been created yet, so login goes to CreateCharacter.
        SceneChild("loginButton").SendMessage("OnClick");
        Engine.Run(1f);
        Assert.Equal("CreateCharacter", SceneManager.GetActiveScene().name);

        // Once the player bean says a character exists, the same click loads the saved scene
        // instead. West is chosen so the result cannot be mistaken for CreateCharacter.
        Main.PlayerManager.Player.PlayerBean.IsCreateCharacter = true;
        Main.NavigationManager.SaveScene = SceneType.West;
        Game.LoadScene("Login");
        SceneChild("loginButton").SendMessage("OnClick");
        Engine.Run(1f);
        Assert.Equal("West", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreateCharacterRefusesAnEmptyNameThenSavesNameGenderAndOutfit()
    {
        Game.Boot();
        Game.LoadScene("CreateCharacter");
        Engine.Step(2);
        PlayerBean player = Main.PlayerManager.Player.PlayerBean;
        UIInput nameInput = SceneChild("nameInput").GetComponent<UIInput>();

        // With the name still empty, Create focuses the name input and leaves the character
        // uncreated.
        SceneChild("CreateButton").SendMessage("OnClick");
        Engine.Run(1f);
        Assert.True(nameInput.isSelected);
        Assert.False(player.IsCreateCharacter);

        SceneChild("Female").SendMessage("OnClick");
        Engine.Step();
        // This runs a step after Female is picked, and it skips cells whose equipment is null.
        CostumeItemCell bodyCell = System.Array.Find(Object.FindObjectsOfType<CostumeItemCell>(),
            cell => cell.equipment != null && cell.equipment.Name == "body_default");
        bodyCell.button.SendMessage("OnClick");
        nameInput.value = "Mali";
        SceneChild("CreateButton").SendMessage("OnClick");
        Engine.Run(1f);

        // A valid create stores the name, gender and equipped body, and saves and loads the
        // bedroom.
        Assert.True(player.IsCreateCharacter);
        Assert.Equal("Mali", player.Name);
        Assert.Equal(GenderType.Female, player.Gender);
        Assert.Equal("body_default", Main.ItemManager.ItemPod.PlayerEquipped.Body.Name);
        Assert.Equal(SceneType.PlayerBedRoom, Main.NavigationManager.SaveScene);
        Assert.Equal("PlayerBedRoom", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Puts a warp portal in the scene as it loads, where the scene file would hold it.
    /// </summary>
    private static void PutPortal(string sceneName, string name, int source, SceneType target, int targetNumber, float x)
    {
        // Nothing in this class removes the handler, so it fires on every later load of sceneName,
        // and each call adds one more handler.
        Engine.SceneLoading += scene =>
        {
            if (scene.name != sceneName)
            {
                return;
            }
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/World/WarpPortal"));
            go.name = name;
            go.transform.position = new Vector3(x, 0, 0);
            // The spawn point sits 3 along z from the portal. A player arriving at the portal
            // placed at x=20 therefore lands at (20, 0, 3), as the warp test checks.
            go.transform.Find("SpawnPoint").localPosition = new Vector3(0, 0, 3);
            var portal = go.GetComponent<WarpPortalNpcController>();
            // The target number must match the source number of a portal placed in the target
            // scene.
            portal.sourceWarpPortalNumber = source;
            portal.targetScene = target;
            portal.targetWarpPortalNumber = targetNumber;
        };
    }

    private static void PutHousePortals()
    {
        // Living-room portal 1 leads to house portal 7, and house 7 leads back to living-room 1.
        // House portal 8 leads to West's portal 1, which the change-scene test pairs back to 8.
        PutPortal("PlayerLivingRoom", "PortalPlayerHouse", 1, SceneType.PlayerHouse, 7, 6);
        PutPortal("PlayerHouse", "PortalRoad", 8, SceneType.West, 1, 0);
        PutPortal("PlayerHouse", "PortalPlayerHouse", 7, SceneType.PlayerLivingRoom, 1, 20);
    }

    /// <summary>
    /// Puts the district's bus stop (portal 50, which every bus stop shares) in the scene as it loads.
    /// </summary>
    private static void PutBusStop(string sceneName)
    {
        // No target scene is set here, because the bus test picks the destination on the map. The
        // player arrives at this stop's position, (10, 0, 0).
        Engine.SceneLoading += scene =>
        {
            if (scene.name != sceneName)
            {
                return;
            }
            GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/World/BusStop"));
            go.transform.position = new Vector3(10, 0, 0);
            var portal = go.GetComponent<WarpPortalNpcController>();
            portal.sourceWarpPortalNumber = 50;
            portal.targetWarpPortalNumber = 50;
        };
    }

    private static bool NpcInScene(string name)
    {
        return Main.NpcManager.NpcControllerInSceneList.Exists(npc => npc.NpcBean.Name == name);
    }

    [Fact]
    public void ChangeSceneFadesSavesSpawnsAndGoesBackThroughTheHistory()
    {
        Game.Boot();
        PutHousePortals();
        // As from Login: the history starts at the saved scene, and entering it saves it.
        Main.NavigationManager.LoadRootScene(SceneType.PlayerLivingRoom);
        Engine.Run(1f);
        Assert.Equal(SceneType.PlayerLivingRoom, Main.NavigationManager.SaveScene);
        // Deleting the key lets the later HasKey check prove that the next scene change writes the
        // save again.
        PlayerPrefs.DeleteKey("savedgame");

        // Half a second into the fade the fader is opaque. After the load it is hidden and its
        // alpha is reset to 0.
        Main.NavigationManager.LoadSceneFromActiveSceneController(SceneType.PlayerHouse);
        Assert.True(Main.NavigationManager.IsSceneFading);
        UIWidget fader = Main.UIManager.mainUIPanel.transform.Find("SceneFader").GetComponent<UIWidget>();
        Engine.Run(0.5f);
        Assert.Equal(1f, fader.alpha);
        Engine.Run(1f);
        Assert.Equal("PlayerHouse", SceneManager.GetActiveScene().name);
        Assert.False(fader.gameObject.activeSelf);
        Assert.Equal(0f, fader.alpha);
        Assert.Equal(SceneType.PlayerHouse, Main.NavigationManager.SaveScene);
        Assert.True(PlayerPrefs.HasKey("savedgame"));
        // The house has portals, so a player spawns there; mom is placed only in the living room.
        Assert.NotNull(GameObject.FindWithTag("Player"));
        Assert.True(NpcInScene("neng"));
        Assert.False(NpcInScene("mom"));

        // On to the road and back: each step back goes one scene back, and the first scene stays.
        PutPortal("West", "PortalHouse", 1, SceneType.PlayerHouse, 8, 0);
        Main.NavigationManager.LoadSceneFromActiveSceneController(SceneType.West);
        Engine.Run(1.5f);
        // Each UnloadScene steps back one scene, from West to PlayerHouse and then to
        // PlayerLivingRoom. A third call at the first scene stays put and leaves the fader off.
        Main.NavigationManager.GetActiveSceneController().SendMessage("UnloadScene");
        Engine.Run(1.5f);
        Assert.Equal("PlayerHouse", SceneManager.GetActiveScene().name);
        Main.NavigationManager.GetActiveSceneController().SendMessage("UnloadScene");
        Engine.Run(1.5f);
        Assert.Equal("PlayerLivingRoom", SceneManager.GetActiveScene().name);
        Assert.True(NpcInScene("mom"));
        Main.NavigationManager.GetActiveSceneController().SendMessage("UnloadScene");
        Engine.Run(1.5f);
        Assert.Equal("PlayerLivingRoom", SceneManager.GetActiveScene().name);
        Assert.False(fader.gameObject.activeSelf);
    }

    [Fact]
    public void ARoomWithoutAPortalSpawnsNoPlayerButPlacesItsNpcs()
    {
        Game.Boot();
        Game.LoadScene("PlayerLivingRoom");
        // With no portals registered, the room has nowhere to spawn the player, but mom is still
        // placed.
        Assert.Null(GameObject.FindWithTag("Player"));
        Assert.True(NpcInScene("mom"));
    }

    [Fact]
    public void WarpPortalTakesThePlayerDressedToTheMatchingPortal()
    {
        Game.Boot();
        PutHousePortals();
        Game.LoadScene("PlayerLivingRoom");
        Engine.Run(1.5f);

        // Living-room portal 1 warps to house portal 7 at (20, 0, 3). The save records 7, and the
        // player arrives in the default body.
        GameObject.Find("PortalPlayerHouse").SendMessage("OnClick");
        Engine.Run(3f);

        Assert.Equal("PlayerHouse", SceneManager.GetActiveScene().name);
        Assert.Equal(7, Main.NavigationManager.SaveSceneWarpPortalNumber);
        GameObject player = GameObject.FindWithTag("Player");
        Assert.Equal(new Vector3(20, 0, 3), player.transform.position);
        Assert.NotNull(GameObjectUtil.Instance.FindChildGameObject(player, "model_Item/body_default"));
    }

    [Fact]
    public void TheBusTakesTheTicketHolderToAnotherDistrict()
    {
        Game.Boot();
        PutBusStop("West");
        PutPortal("East", "PortalMarket", 1, SceneType.West, 1, 0);
        PutBusStop("East");
        Game.LoadScene("West");
        Engine.Run(1.5f);
        GameObject busStop = GameObject.Find("BusStop(Clone)");

        busStop.SendMessage("OnClick");
        Engine.Run(2.5f);
        Assert.Null(Object.FindObjectOfType<BusStopMapPanelController>());

        // With a ticket the map opens and time stops. West's own button is hidden, and picking
        // East resumes time, plays BusAnimationOut and takes input away.
        Main.ItemManager.ItemPod.ItemBeanDict["tool_item_busticket"].Amount = 1;
        busStop.SendMessage("OnClick");
        Engine.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        LocationComponent[] buttons = Object.FindObjectOfType<BusStopMapPanelController>().gameObject.GetComponentsInChildren<LocationComponent>(true);
        Assert.False(System.Array.Find(buttons, b => b.TargetScene == SceneType.West).gameObject.activeSelf);
        System.Array.Find(buttons, b => b.TargetScene == SceneType.East).SendMessage("OnClick");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("BusAnimationOut", busStop.GetComponent<Animator>().CurrentStateName);
        Assert.False(Main.CharacterManager.PlayerMovement.handleInput);

        // The bus takes the player in, leaves, and lets them off at East's stop.
        Engine.Run(3f);
        // After 3 more the player is hidden aboard. After 6 more East is loaded and saved, the
        // player is at (10, 0, 0), input is back and isComeWithBus is cleared.
        Assert.False(Main.CharacterManager.PlayerMovement.gameObject.activeSelf);
        Engine.Run(6f);
        Assert.Equal("East", SceneManager.GetActiveScene().name);
        Assert.Equal(SceneType.East, Main.NavigationManager.SaveScene);
        GameObject player = GameObject.FindWithTag("Player");
        Assert.True(player.activeSelf);
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        Assert.True(Main.CharacterManager.PlayerMovement.handleInput);
        Assert.False(Main.PlayerManager.isComeWithBus);
    }
}
