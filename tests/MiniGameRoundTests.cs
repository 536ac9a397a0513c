/*
 * Plays one round of each mini-game scene end to end without real input. After the boot and scene
 * load, CloseTutorialAndGo dismisses the tutorial and runs past the countdown. The test then calls
 * the scene's event controllers directly with PointerEventData built by PointerOn, whose raycast
 * results name the objects pressed and released on. Where the target is picked at random (the
 * trainer's moves, the ordered dish, the customer's list or colour), the test reads it from the
 * scene, reflecting into private fields where needed, and answers it. Each test ends on the score
 * and the result panel's stars.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MiniGameRoundTests
{
    /// <summary>
    /// Closes the mini-game tutorial shown on first entry, which starts the ready-set-go countdown,
    /// and lets the countdown (3 s) run to its "Go".
    /// </summary>
    internal static void CloseTutorialAndGo()
    {
        MiniGameReadySetGo readySetGo = Object.FindObjectOfType<MiniGameReadySetGo>();
        Animator countdown = readySetGo.GetComponentInChildren<Animator>();
        // The countdown animator stays off until the close button turns it on, so the close must
        // come before running the clock.
        Assert.False(countdown.enabled);
        GameObject tutorial = Object.FindObjectOfType<TutorialViewController>().gameObject;
        tutorial.transform.Find("closeButton").gameObject.SendMessage("OnClick");
        Assert.True(countdown.enabled);
        // 3.1 s rather than 3 leaves a margin, so the frame that says Go has surely passed.
        Engine.Run(3.1f);
    }

    /// <summary>
    /// A press or release whose ray hit the target (and was pressed on it).
    /// </summary>
    private static PointerEventData PointerOn(GameObject target)
    {
        // Both raycasts hold the same hit, so a handler finds the target whichever of the two it
        // reads.
        var hit = new RaycastResult { gameObject = target };
        return new PointerEventData(null) { pointerCurrentRaycast = hit, pointerPressRaycast = hit };
    }

    [Fact]
    public void FitnessPlayerRepeatsTheTrainersMovesAndGetsTheResult()
    {
        Game.Boot();
        Game.LoadScene("MiniGameFitness");
        MiniGameFitnessSceneController scene = MiniGameFitnessSceneController.Instance;
        CloseTutorialAndGo();

        // The player watches the trainer: each move is a trigger on the trainer's animator.
        Animator trainer = Object.FindObjectOfType<TrainerController>().GetComponentInChildren<FitnessCharactorView>().animator;
        var moves = new List<TrainerType>();
        // The cap of 300 frames ends the loop if the trainer never hands over, so the assert below
        // fails instead of the test hanging.
        for (int frame = 0; frame < 300 && scene.fitnessState != FitnessState.Player; frame++)
        {
            Engine.Step();
            foreach (TrainerType move in new[] { TrainerType.Left, TrainerType.Right })
            {
                // A trigger stays set until it is consumed; resetting it right after recording
                // counts each move once rather than on every frame it stays set.
                if (trainer.IsTriggerSet(move.ToString()))
                {
                    moves.Add(move);
                    trainer.ResetTrigger(move.ToString());
                }
            }
        }
        Assert.Equal(FitnessState.Player, scene.fitnessState);
        Assert.Equal(2, moves.Count);
        Engine.Step(); // the buttons come on with the player's turn

        GameObject buttons = scene.transform.Find("Buttons").gameObject;
        foreach (TrainerType move in moves)
        {
            // The recorded moves are replayed in order through the buttons named after them.
            buttons.transform.Find(move.ToString()).gameObject.SendMessage("OnClick");
        }
        Engine.Run(3f);

        Assert.Equal(FitnessState.Gameover, scene.fitnessState);
        // Two correct moves make combo X2 and earn one star.
        Assert.Equal("X2", scene.GetComponentInChildren<MiniGameFitnessView>().transform.Find("comboLabal").GetComponent<UILabel>().text);
        Transform result = scene.transform.Find("View/Result");
        Assert.Equal("SUCCESS!", result.Find("Header/titleLabel").GetComponent<UILabel>().text);
        Assert.True(result.Find("Header/Star1").gameObject.activeSelf);
        Assert.False(result.Find("Header/Star2").gameObject.activeSelf);
    }

    [Fact]
    public void FoodPlayerServesTheOrderedDishAndScores()
    {
        Game.Boot();
        Game.LoadScene("MiniGameFood");
        MiniGameFoodSceneController scene = MiniGameFoodSceneController.Instance;
        CloseTutorialAndGo();
        Engine.Run(1f);
        Assert.Equal(MiniGameFoodState.Order, scene.foodState);
        // The first customer of the current group decides the dish; it is read in the Order state,
        // 1 s after Go, and serving opens 2.5 s later.
        MiniGameFoodType order = scene.npcQueueController.currentGroupCustomer[0].requireFoodType;
        Engine.Run(2.5f);
        Assert.Equal(MiniGameFoodState.Serve, scene.foodState);

        var trays = scene.transform.Find("Trays").GetComponent<MiniGameFoodTrayEventController>();
        // A press on the tray named for the dish and a release on DropArea serve it.
        trays.OnPointerDown(PointerOn(trays.transform.Find(order.ToString()).gameObject));
        trays.OnPointerUp(PointerOn(scene.transform.Find("DropArea").gameObject));
        Engine.Step();

        Assert.Equal(MiniGameFoodState.Gameover, scene.foodState);
        Assert.Equal("1", scene.view.resultScoreLabel.text);
        Assert.True(scene.transform.Find("Result/Header/Star1").gameObject.activeSelf);
        // The served group walks out; the round over, it does not come in again after the wait.
        Engine.Run(31f);
        // 31 s covers the queue's wait; the group stays at (5, 0, 1), where it walked out to,
        // because the round has ended.
        Assert.Equal(new Vector3(5, 0, 1), scene.transform.Find("Queue/Group").position);
    }

    [Fact]
    public void GarbageSortedIntoTheRightBinScoresAndTheRoundEndsWithTheClock()
    {
        Game.Boot();
        Game.LoadScene("MiniGameGarbageFactory");
        MiniGameGarbageFactorySceneController scene = MiniGameGarbageFactorySceneController.Instance;
        CloseTutorialAndGo();
        Engine.Run(1.5f);

        var bins = scene.transform.Find("Bins").GetComponent<MiniGameGargabeFactoryEventController>();
        // Only active pieces are on the trough; inactive ones in the hierarchy are not in play.
        GarbageController[] onTrough = System.Array.FindAll(scene.GetComponentsInChildren<GarbageController>(), g => g.gameObject.activeInHierarchy);
        Assert.Equal(2, onTrough.Length);
        bins.OnPointerDown(PointerOn(onTrough[0].gameObject));
        bins.OnPointerUp(PointerOn(bins.transform.Find("Bin" + onTrough[0].GarbageType).gameObject));
        // The second piece is sent to the other bin (a metal piece to BinPaper, any other to
        // BinMetal), so it is sorted wrongly and the score stays at 1.
        string wrongBin = onTrough[1].GarbageType == GarbageType.Metal ? "BinPaper" : "BinMetal";
        bins.OnPointerDown(PointerOn(onTrough[1].gameObject));
        bins.OnPointerUp(PointerOn(bins.transform.Find(wrongBin).gameObject));
        Assert.Equal(1, scene.CorrectScore);

        // 10 s outlasts the round clock, so the round is over.
        Engine.Run(10f);
        Assert.True(scene.IsGameOver);
        Assert.Equal("1", scene.transform.Find("resultLabel").GetComponent<UILabel>().text);
        Assert.True(scene.transform.Find("Result/Header/Star1").gameObject.activeSelf);
    }

    [Fact]
    public void GarbageEveryPieceOfALongerRoundSortedEarnsThreeStars()
    {
        Game.Boot();
        // This factory sends a piece every 0.3 s, more than 20 in the round, from a pool big enough.
        System.Action<UnityEngine.SceneManagement.Scene> layOut = loaded =>
        {
            // These private fields are set in SceneLoading, before the controller starts, so the
            // pool size and the 0.3 s spawn interval apply from the first spawn.
            foreach (var (field, value) in new (string, object)[] { ("poolReservePerPrefab", 16), ("timePerEnqueueGarbage", 0.3f) })
            {
                typeof(MiniGameGarbageFactorySceneController).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(MiniGameGarbageFactorySceneController.Instance, value);
            }
        };
        Engine.SceneLoading += layOut;
        Game.LoadScene("MiniGameGarbageFactory");
        Engine.SceneLoading -= layOut;
        MiniGameGarbageFactorySceneController scene = MiniGameGarbageFactorySceneController.Instance;
        CloseTutorialAndGo();

        var bins = scene.transform.Find("Bins").GetComponent<MiniGameGargabeFactoryEventController>();
        // 150 ticks of 0.1 s cap the loop at 15 s of play.
        for (int tick = 0; tick < 150 && !scene.IsGameOver; tick++)
        {
            // Each piece on the trough (a sorted one lies in its bin, out of reach) goes to its bin.
            foreach (GarbageController piece in scene.GetComponentsInChildren<GarbageController>())
            {
                // A sorted piece has its collider off, so this skips pieces already lying in a
                // bin.
                if (piece.GetComponent<Collider>().enabled)
                {
                    bins.OnPointerDown(PointerOn(piece.gameObject));
                    bins.OnPointerUp(PointerOn(bins.transform.Find("Bin" + piece.GarbageType).gameObject));
                }
            }
            Engine.Run(0.1f);
        }
        Engine.Step();
        // All 24 pieces sorted correctly give the three-star result.
        Assert.Equal(24, scene.CorrectScore);
        Assert.True(scene.transform.Find("Result/Header/Star3").gameObject.activeSelf);
    }

    [Fact]
    public void GroceryCustomerGivenEverythingOnTheListLeavesHappyAndScores()
    {
        Game.Boot();
        Game.LoadScene("MiniGameGrocery");
        GrocerySceneController scene = GrocerySceneController.Instance;
        CloseTutorialAndGo();
        Engine.Run(1f);

        // The list the customer's bubble shows (its icons are art, which is not shipped).
        GroceryNpcController customer = scene.npcQueueCtrl.currentNpc;
        // requireItemList is private, so it is read by reflection.
        var wanted = (List<GroceryRequreItemBean>)typeof(GroceryNpcController)
            .GetField("requireItemList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(customer);
        var shelves = scene.transform.Find("Shelves").GetComponent<GroceryShelfEventController>();
        // ToArray gives the loop its own snapshot, so it is unaffected if a delivery changes the
        // customer's list.
        foreach (GroceryRequreItemBean item in wanted.ToArray())
        {
            // Value is how many of that item are wanted; an entry with Value 2 takes two
            // press-and-drop pairs.
            for (int i = item.Value; i > 0; i--)
            {
                shelves.OnPointerDown(PointerOn(shelves.transform.Find(item.GroceryItemType.ToString()).gameObject));
                shelves.OnPointerUp(PointerOn(scene.transform.Find("DropArea").gameObject));
            }
        }
        Engine.Run(1f);
        // One fully served customer moves the score bar by 1/15.
        Assert.Equal(1f / 15f, scene.scoreSlider.BarValue);

        Engine.Run(8f);
        // 8 s later the round has ended and the queue is switched off.
        Assert.False(scene.npcQueueCtrl.gameObject.activeSelf);
        Assert.Equal("1", scene.uiCtrl.scoreLabel.text);
        Assert.True(scene.transform.Find("Result/Header/Star1").gameObject.activeSelf);
    }

    [Fact]
    public void FlowerShopBeeMixesTheOrderedColourAndTheCustomerTakesTheFlower()
    {
        Game.Boot();
        Game.LoadScene("MiniGameFlowerShop");
        MiniGameFlowerShopSceneController scene = MiniGameFlowerShopSceneController.Instance;
        CloseTutorialAndGo();
        Engine.Run(1f);

        // The colour the customer's bubble shows (its picture is art, which is not shipped).
        Transform customer = scene.transform.Find("Queue/Customer");
        // The wanted colour is a flag set of primaries, and each primary whose bit is set is
        // tapped; a colour holding Red and Blue taps those two and skips Yellow.
        var wanted = (MiniGameFlowerColorType)typeof(FlowerShopCustomerController)
            .GetField("requireFlowerColorType", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(customer.GetComponent<FlowerShopCustomerController>());
        var flowers = scene.transform.Find("FlowerGroup").GetComponent<MiniGameFlowerGroupEventController>();
        foreach (MiniGameFlowerColorType primary in new[] { MiniGameFlowerColorType.Red, MiniGameFlowerColorType.Blue, MiniGameFlowerColorType.Yellow })
        {
            if ((wanted & primary) != 0)
            {
                flowers.OnPointerDown(PointerOn(flowers.transform.Find(primary.ToString()).gameObject));
            }
        }
        // 1.5 s gives the bee time to mix the flower.
        Engine.Run(1.5f);
        Assert.Equal(wanted, scene.transform.Find("CustomerFlower").GetComponent<MiniGameFlowerComponent>().ColorType);

        var drag = scene.transform.Find("Drag").GetComponent<MiniGameFlowerShopEventController>();
        drag.OnPointerDown(PointerOn(scene.transform.Find("CustomerFlower").gameObject));
        drag.OnPointerUp(PointerOn(customer.gameObject));
        // Handing over the right flower fills the bar by 0.1.
        Assert.Equal(0.1f, scene.transform.Find("barView").GetComponent<MiniGameBarView>().BarValue);

        // 10 s more ends the round with a score of 1 and one star.
        Engine.Run(10f);
        Assert.Equal("1", scene.transform.Find("Score").GetComponent<UILabel>().text);
        Assert.True(scene.transform.Find("Result/Header/Star1").gameObject.activeSelf);
    }
}
