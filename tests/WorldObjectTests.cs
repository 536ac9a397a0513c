/*
 * Tests how the outdoor world's objects respond to clicks, quest states, clock changes and frames
 * of game time. Each test calls Game.Boot and then LoadWorld, places prefabs with Put, triggers
 * them, and steps the engine with Engine.Run, Engine.Step or RunUntil. It then asserts on item
 * amounts, conservation flags, the NPC's friend points and the active scene. Item pods,
 * conservation slots, quest states and the clock are shared, so each test sets every value it
 * depends on before acting.
 */
using System;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class WorldObjectTests
{
    /// <summary>
    /// Loads an outdoor scene holding warp portals at the given points, so the player spawns at the
    /// first one, and waits out the login input lock.
    /// </summary>
    private static void LoadWorld(params Vector3[] portals)
    {
        Game.LoadScene("SouthWest", portals);
        Engine.Run(1.5f);
    }

    /// <summary>
    /// Loads the prefab from the Prefabs/World resources folder and places it at the point with no
    /// rotation. It then steps one frame so the object's startup code has run before the test
    /// touches it.
    /// </summary>
    private static T Put<T>(string prefab, Vector3 point) where T : Component
    {
        T made = Object.Instantiate(Resources.Load<T>("Prefabs/World/" + prefab), point, Quaternion.identity);
        Engine.Step();
        return made;
    }

    /// <summary>
    /// Steps frames until the condition holds, at most the given game time.
    /// </summary>
    private static void RunUntil(Func<bool> condition, float seconds)
    {
        // The deadline is fixed once, before the first step, so the condition cannot extend it.
        // With Time.time at 10 and seconds at 4, stepping stops when the condition holds or game
        // time reaches 14, whichever comes first.
        for (float end = Time.time + seconds; !condition() && Time.time < end;)
        {
            Engine.Step();
        }
        // Checking the condition again makes a timeout fail the test. If the condition already
        // holds, no frame is stepped.
        Assert.True(condition());
    }

    /// <summary>
    /// Read fresh on each access, so an assert sees the value after the latest frames.
    /// </summary>
    private static int NengFriendPoint => Main.NpcManager.NpcPod.NpcBeanDict["neng"].FriendPoint;

    [Fact]
    public void APotClickedWithThePlantBuffGrowsItsTreeFromTheTreeItem()
    {
        Game.Boot();
        LoadWorld(Vector3.zero);
        ItemPod items = Main.ItemManager.ItemPod;
        // Exactly one of each item is given, so the assert below can show that the tree item was
        // used up.
        items.ItemBeanDict["tool_item_plant"].Amount = 1;
        items.ItemBeanDict["key_item_tree_neng"].Amount = 1;
        var pot = Put<PotController>("Pot", new Vector3(3, 0, 0));

        // The click is passed straight to the handler, with no event system and no raycast.
        pot.OnPointerClick(new PointerEventData(null));
        Engine.Run(2f);

        Assert.True(pot.transform.Find("Tree").gameObject.activeSelf);
        Assert.True(Main.ConserveManager.GetPotCollect(1));
        Assert.Equal(0, items.ItemBeanDict["key_item_tree_neng"].Amount);
        Assert.Equal(17, NengFriendPoint);
    }

    [Fact]
    public void ATurtleFreedDuringTheQuestGivesSeaTrashAndSwimsAway()
    {
        Game.Boot();
        LoadWorld(Vector3.zero);
        Main.ItemManager.ItemPod.ItemBeanDict["tool_item_savesea"].Amount = 1;
        QuestLog.SetQuestState("quest_neng_1", QuestState.Active);
        // The turtle controller sits on a child of the placed object, so the root is kept in order
        // to check later that the whole object was destroyed.
        GameObject spot = Put<Transform>("SeaTurtle", new Vector3(3, 0, 0)).gameObject;
        var turtle = spot.GetComponentInChildren<TurtleController>();

        turtle.OnPointerClick(new PointerEventData(null));
        Engine.Run(2f);

        Assert.False(turtle.transform.Find("Net").gameObject.activeSelf);
        Assert.True(Main.ConserveManager.GetTurtleCollect(1));
        Assert.Equal(1, Main.ItemManager.ItemPod.ItemBeanDict["key_item_seatrash_neng"].Amount);
        Assert.Equal(17, NengFriendPoint);
        Engine.Run(3f);
        // Unity's equality operator reports a destroyed object as null.
        Assert.True(spot == null);
    }

    [Fact]
    public void ASpawnedCockroachShowsAndIsSprayedAway()
    {
        Game.Boot();
        LoadWorld(Vector3.zero);
        Main.ItemManager.ItemPod.ItemBeanDict["tool_item_bugslayer"].Amount = 1;
        // Cockroach slot 1 is marked as spawned before the prefab is placed, so the roach shows on
        // its first frames.
        Main.ConserveManager.SetCockRoachCollect(1, ConserveType.Spawn);
        var roach = Put<CockRoachController>("CockRoach", new Vector3(3, 0, 0));
        Engine.Step(2);
        Assert.True(roach.transform.Find("Model").gameObject.activeSelf);

        roach.OnPointerClick(new PointerEventData(null));
        Engine.Run(2f);

        // The roach object is inactive, yet its Spray child's particle system is still expected to
        // be playing.
        Assert.False(roach.gameObject.activeSelf);
        Assert.True(roach.transform.Find("Spray").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(ConserveType.Collected, Main.ConserveManager.GetCockRoachCollect(1));
        Assert.Equal(0, Main.ItemManager.ItemPod.ItemBeanDict["key_item_peter_neng"].Amount);
        Assert.Equal(17, NengFriendPoint);
    }

    [Fact]
    public void TheQuestMultipliesTheChanceThatABugAppears()
    {
        Game.Boot();
        LoadWorld(Vector3.zero);
        QuestLog.SetQuestState("quest_neng_1", QuestState.Active);
        // The slot is reset to NotCollect, so only the active quest remains to make the model show
        // within two frames.
        Main.ConserveManager.SetCockRoachCollect(1, ConserveType.NotCollect);

        var roach = Put<CockRoachController>("CockRoach", new Vector3(3, 0, 0));
        Engine.Step(2);

        Assert.True(roach.transform.Find("Model").gameObject.activeSelf);
    }

    [Fact]
    public void TheNightGhostChasesCatchesAndIsHeldByTheBarrier()
    {
        Game.Boot();
        LoadWorld(Vector3.zero);
        GhostController ghost = Main.GhostManager.ghostController;
        // The evening time leaves the ghost hidden, and the early-morning time below makes it
        // appear.
        Main.ClockManager.CurrentTime = new DateTime(2021, 3, 1, 22, 59, 0);
        Engine.Run(1f);
        Assert.False(ghost.gameObject.activeSelf);

        Main.ClockManager.CurrentTime = new DateTime(2021, 3, 2, 3, 59, 0);
        Engine.Run(1f);
        Assert.True(ghost.gameObject.activeSelf);
        float before = ghost.transform.position.z;
        Engine.Run(1f);
        // In one second the ghost must move at least 2 units toward smaller z, but not past 0. For
        // example, if it starts at z = 10, it must end between 0 and 8.
        Assert.InRange(ghost.transform.position.z, 0f, before - 2f);

        // It reaches the player: the haunt takes the input, then the bedroom, 8 hours on.
        RunUntil(() => !Main.CharacterManager.PlayerMovement.handleInput, 10f);
        // Kept so the bedroom wake-up can be checked as at least 8 hours after the catch.
        DateTime caught = Main.ClockManager.CurrentTime;
        Engine.Run(3f);
        Assert.Equal("PlayerBedRoom", SceneManager.GetActiveScene().name);
        Assert.True(Main.ClockManager.CurrentTime >= caught.AddHours(8));

        // The next night the holy necklace's barrier holds it off the player.
        PlayerMovement player = Main.CharacterManager.PlayerMovement;
        Main.ItemManager.ItemPod.ItemBeanDict["tool_item_holynecklace"].Amount = 1;
        // The barrier shows as soon as the necklace is held, before night comes.
        Assert.True(player.ghostBarrier.gameObject.activeSelf);
        Main.ClockManager.CurrentTime = new DateTime(2021, 3, 3, 3, 59, 0);
        RunUntil(() => ghost.stop, 15f);
        // Once the ghost stops, the player's agent speed must be 1.75 (0.5 × 3.5), checked to 3
        // decimal places.
        Assert.Equal(0.5f * 3.5f, player.agent.speed, 3);
        Engine.Run(3f);
        Assert.True(player.handleInput);
        // This time no haunt happens, so input comes back and the player stays in the bedroom.
        Assert.Equal(SceneType.PlayerBedRoom, Main.NavigationManager.GetActiveScene());
    }

    [Fact]
    public void CarsShuttleAlongAStreetAndGiveWayAtACrossroad()
    {
        Game.Boot();
        LoadWorld(Vector3.zero);
        Transform start = new GameObject("Start").transform;
        Transform end = new GameObject("End").transform;
        // The start object stays at the origin, so the car's route runs 30 units along x.
        end.position = new Vector3(30, 0, 0);

        Main.CarManager.GetCar(start, end);
        // Assert.Single returns the one car, and fails if the list holds none or more than one.
        CarController car = Assert.Single(Main.CarManager.carActive);
        Engine.Run(1.5f);
        Assert.True(car.mesh.activeSelf);
        Assert.InRange(car.transform.position.x, 1f, 25f);
        // At the route's end the car hides its mesh and moves back to the start. It stays in the
        // active list and shows again, so it keeps shuttling.
        RunUntil(() => !car.mesh.activeSelf, 4f);
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Contains(car, Main.CarManager.carActive);
        Engine.Run(1.5f);
        Assert.True(car.mesh.activeSelf);

        // The crossroad sits at x = 10, on the car's route.
        var crossRoad = Put<CrossRoadController>("CrossRoadController", new Vector3(10, 0, 0));
        GameObject carBlock = crossRoad.transform.Find("CarBlock").gameObject;
        GameObject npcBlock = crossRoad.transform.Find("NpcBlock").gameObject;
        // A car on the crossing holds the walkers until it has crossed; a walker on it holds the cars.
        RunUntil(() => npcBlock.activeSelf, 5f);
        Assert.False(carBlock.activeSelf);
        RunUntil(() => !npcBlock.activeSelf, 1f);
        // Clicking the crossing sends the player onto it, which should raise the car block.
        Game.ClickGround(crossRoad.transform.position);
        RunUntil(() => carBlock.activeSelf, 5f);
        Assert.False(npcBlock.activeSelf);

        // Leaving the outdoor scene is expected to clear every active car.
        Main.NavigationManager.LoadSceneFromActiveSceneController(SceneType.PlayerBedRoom);
        Engine.Run(2f);
        Assert.Empty(Main.CarManager.carActive);
    }

    [Fact]
    public void AnAnimalWalksFromOnePortalToAnother()
    {
        Game.Boot();
        LoadWorld(Vector3.zero, new Vector3(8, 0, 0));
        // The dog is placed far from both portals, and its model stays hidden until it sets out
        // from one of them.
        var dog = Put<AnimalWalkController>("Dog", new Vector3(50, 0, 50));
        GameObject model = dog.transform.Find("Model").gameObject;
        Assert.False(model.activeSelf);

        RunUntil(() => model.activeSelf, 10.5f);
        Vector3 origin = dog.transform.position;
        Assert.Contains(origin.x, new[] { 0f, 8f });
        RunUntil(() => !model.activeSelf, 4f);
        // The walk ends at the other portal: a start at x = 0 ends at 8 and a start at 8 ends at
        // 0, checked to one decimal place. Only the model hides at the end, and the dog's object
        // stays active.
        Assert.Equal(8f - origin.x, dog.transform.position.x, 1);
        Assert.True(dog.gameObject.activeSelf);
    }
}
