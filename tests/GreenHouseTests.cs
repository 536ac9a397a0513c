/*
 * Drives the greenhouse through the game's own entry points: a booted game, plots seeded directly
 * on the greenhouse manager's field list, then clicks on the scene's tool buttons and pointer
 * events on plot objects. The asserts read the same shared field and item data that the scene
 * changes. PassMidnight moves the game clock to half a minute before the next midnight and runs
 * the engine, so the nightly growth step fires.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class GreenHouseTests
{
    [Fact]
    public void ChooseASeedPlantWaterAndHarvest()
    {
        Game.Boot();
        ItemPod items = Main.ItemManager.ItemPod;
        List<PlantFieldBean> fields = Main.GreenHouseManager.plantFieldList;
        // The second plot holds a tomato grown to its harvest day.
        fields[1].SetNewSeed(items.SeedBeanDict[40]);
        fields[1].GrowthDay = 3;
        // Entered from the living room, whose controller loads it as a portal does.
        Main.NavigationManager.LoadRootScene(SceneType.PlayerLivingRoom);
        Engine.Run(1f);
        // The greenhouse is loaded through the living room's controller, so the back portal at the
        // end has a scene to return to.
        Main.NavigationManager.LoadSceneFromActiveSceneController(SceneType.MiniGameGreenHouse);
        Engine.Run(1f);
        var scene = MonoInstance<GreenHouseSceneController>.Instance;

        // Each tool is picked by its button and then a plot is pointed at. The seed bag and its
        // first seed cell plant Field1, the watering can waters Field1, and the hand harvests
        // Field2.
        scene.transform.Find("seedBagButton").gameObject.SendMessage("OnClick");
        scene.seedBagController.grid.transform.GetChild(0).gameObject.SendMessage("OnClick");
        PointAt(scene, "Field1");
        scene.transform.Find("wateringButton").gameObject.SendMessage("OnClick");
        PointAt(scene, "Field1");
        scene.transform.Find("handButton").gameObject.SendMessage("OnClick");
        PointAt(scene, "Field2");

        // Field1 is fields[0] and Field2 is fields[1]; planting used one tomato seed, which leaves
        // 2 in the pod.
        Assert.Equal(40, fields[0].SeedID);
        Assert.Equal(2, items.SeedBeanDict[40].Amount);
        Assert.Equal(PlantFieldState.Watering, fields[0].PlantFieldState);
        Assert.Equal(0, fields[1].SeedID);
        Assert.Equal(1, items.ItemBeanIdDict[31].Amount);

        // Back loads the living room once, through the button's portal.
        int loads = 0;
        // Counting sceneLoaded proves the portal click leads to exactly one load of the living
        // room.
        UnityEngine.Events.UnityAction<Scene, LoadSceneMode> count = (loaded, mode) => loads++;
        SceneManager.sceneLoaded += count;
        GameObject.FindWithTag(MirynConstants.TAG_WARP_PORTAL).SendMessage("OnClick");
        Engine.Run(2f);
        SceneManager.sceneLoaded -= count;
        Assert.Equal("PlayerLivingRoom", SceneManager.GetActiveScene().name);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void WateredPlantsGrowEachDayAndTheBuffsWaterThemAndSpeedThemUp()
    {
        Game.Boot();
        Game.LoadScene("PlayerLivingRoom", Vector3.zero);
        List<PlantFieldBean> fields = Main.GreenHouseManager.plantFieldList;
        SeedBean tomato = Main.ItemManager.ItemPod.SeedBeanDict[40];
        fields[0].SetNewSeed(tomato);
        fields[0].PlantFieldState = PlantFieldState.Watering;
        fields[1].SetNewSeed(tomato);
        PassMidnight();

        // Only the watered plot grew (0 to 1), and the night leaves it unwatered again.
        Assert.Equal(new[] { 1, 0 }, new[] { fields[0].GrowthDay, fields[1].GrowthDay });
        Assert.Equal(PlantFieldState.NonWatering, fields[0].PlantFieldState);

        // Getting the auto-water tool waters the planted plots at once, and again after each night;
        // with the golden spoon they grow a day more each night.
        Main.ItemManager.ItemPod.ItemBeanIdDict[11].Amount = 1;
        Main.ItemManager.ItemPod.ItemBeanDict["tool_item_goldenspoon"].Amount = 1;
        PassMidnight();

        // Each planted plot grew two days this night (1 to 3, 0 to 2), and the unplanted third
        // plot stays at 0 and unwatered.
        Assert.Equal(new[] { 3, 2, 0 }, new[] { fields[0].GrowthDay, fields[1].GrowthDay, fields[2].GrowthDay });
        Assert.Equal(PlantFieldState.Watering, fields[1].PlantFieldState);
        Assert.Equal(PlantFieldState.NonWatering, fields[2].PlantFieldState);
    }

    /// <summary>
    /// Acts as the pointer entering a plot; the scene applies whichever tool is selected at that
    /// moment.
    /// </summary>
    private static void PointAt(GreenHouseSceneController scene, string field)
    {
        scene.OnOverPlantField(new PointerEventData(null) { pointerEnter = scene.transform.Find(field).gameObject });
    }

    private static void PassMidnight()
    {
        // For example, 14:05 on day 3 becomes 23:59:30 on day 3, so the two seconds run afterwards
        // can carry the clock into day 4.
        Main.ClockManager.CurrentTime = Main.ClockManager.CurrentTime.Date.AddDays(1).AddSeconds(-30);
        Engine.Run(2f);
    }
}
