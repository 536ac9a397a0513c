/*
 * Exercises item pickups and their effects. Quest items are spawned from a prefab with a Lua
 * trigger that grants items and are clicked through their pointer handler. The results are checked
 * against the item pod, the buff manager, the GT200 arrow, the toast queue and the player's
 * NavMesh agent speed. Shop purchases open the shop through dialogue and then use the TradeTests
 * helpers.
 */
using System;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class ItemTests
{
    /// <summary>
    /// A quest item lying in the room, whose Lua trigger gives the player an item.
    /// </summary>
    private static ItemQuestController PutQuestItem(Vector3 position, string luaCode)
    {
        // The Lua code runs when the item is picked up; distance 1 is the reach the player must
        // get within, which the pickup test checks with its 0 to 1 range.
        var item = Object.Instantiate(Resources.Load<ItemQuestController>("Prefabs/World/QuestItem"), position, Quaternion.identity);
        item.gameObject.AddComponent<LuaTrigger>().luaCode = luaCode;
        item.distance = 1f;
        return item;
    }

    [Fact]
    public void APermanentKeyItemBoughtAfterAnotherTradeSwitchesItsBuffOn()
    {
        Game.Boot();
        NpcController neng = Game.Meet("PlayerHouse", "neng");
        // 320 coins pays for both trades; the bread is bought first, so the superboots come in a
        // second trade.
        Main.PlayerManager.Player.PlayerBean.Coin = 320;
        Assert.Equal(3.5f, Main.PlayerManager.PlayerMovement.agent.speed);
        foreach (string item in new[] { "food_item_bread", "tool_item_superboots" })
        {
            Game.Talk(neng, "Shop");
            var shop = TradeTests.Panel<BuyItemController>();
            TradeTests.ClickCell(shop, "npcSideGrid", item);
            TradeTests.Trade(shop);
        }

        Assert.True(Main.BuffManager.BuffBeanDict[BuffType.IncreaseMoveSpeed].IsHave);
        // Base speed 3.5 times the 1.5 buff gives 5.25.
        Assert.Equal(3.5f * 1.5f, Main.PlayerManager.PlayerMovement.agent.speed);
    }

    [Fact]
    public void AClickedQuestItemIsWalkedToPickedUpAndHidden()
    {
        Game.Boot();
        PlayerMovement player = Game.EnterRoom("PlayerBedRoom");
        ItemQuestController letter = PutQuestItem(new Vector3(4, 0, 0), "ItemAmountChange('key_item_letter', 1)");
        // Two frames let the new item enter the GT200 manager's list before it is checked.
        Engine.Step(2);
        Assert.Contains(letter, Main.GT200Manager.ItemQuestControllerList);

        letter.OnPointerClick(new PointerEventData(null));
        Engine.Run(0.2f);
        // At 0.2 s the player is still walking, so nothing has been granted yet; after 3 s more
        // the player has arrived.
        Assert.Equal(0, TradeTests.Item("key_item_letter").Amount);
        Engine.Run(3f);

        Assert.InRange(Vector3.Distance(player.transform.position, letter.transform.position), 0f, 1f);
        Assert.Equal(1, TradeTests.Item("key_item_letter").Amount);
        Assert.False(letter.gameObject.activeSelf);
        Assert.DoesNotContain(letter, Main.GT200Manager.ItemQuestControllerList);
    }

    [Fact]
    public void TheGT200ArrowPointsAtTheNearestQuestItemOnceItIsHeld()
    {
        Game.Boot();
        PlayerMovement player = Game.EnterRoom("PlayerBedRoom");
        ItemQuestController near = PutQuestItem(new Vector3(3, 0, 0), "ItemAmountChange('key_item_letter', 1)");
        ItemQuestController far = PutQuestItem(new Vector3(0, 0, -8), "ItemAmountChange('food_item_bread', 1)");
        Transform arrow = Main.GT200Manager.transform.Find("lookerTransform");
        Engine.Step(2);
        Assert.False(arrow.gameObject.activeSelf);

        Lua.Run("ItemAmountChange('tool_item_gt200', 1)");
        Engine.Step(2);
        Assert.True(arrow.gameObject.activeSelf);
        // The player spawned at the origin portal, so the arrow floats 3 units above them and
        // turns to the near item at (3, 0, 0), a yaw of 90 degrees, compared to one decimal place.
        Assert.Equal(player.transform.position + Vector3.up * 3f, arrow.position);
        Assert.Equal(90f, arrow.eulerAngles.y, 1);

        near.OnPointerClick(new PointerEventData(null));
        Engine.Run(3f);
        Vector3 toFar = far.transform.position - player.transform.position;
        // Once the near item is taken, the arrow turns to the far one; the expected yaw uses the
        // direction flattened to y = 0.
        Assert.Equal(Quaternion.LookRotation(new Vector3(toFar.x, 0, toFar.z)).eulerAngles.y, arrow.eulerAngles.y, 1);

        // With nothing left to find, the arrow is hidden and parked, and no loop of an earlier search moves it.
        far.OnPointerClick(new PointerEventData(null));
        Engine.Run(4f);
        Assert.False(arrow.gameObject.activeSelf);
        // The hidden arrow is parked at (999, 999, 999).
        Assert.Equal(Vector3.one * 999f, arrow.position);
    }

    [Fact]
    public void ToastsTellWhatWasObtainedOneAfterAnother()
    {
        Game.Boot();
        Game.EnterRoom("PlayerBedRoom");

        PutQuestItem(new Vector3(1, 0, 0), "ItemAmountChange('food_item_bread', 3); AddRemoveMoney(50)").OnPointerClick(new PointerEventData(null));
        Engine.Run(1f);
        var toast = Main.UIManager.generalRoot.GetComponentInChildren<ToastController>();
        UILabel label = toast.transform.Find("label").GetComponent<UILabel>();
        // Toasts queue up: the bread toast still shows after a second second, the coin toast
        // replaces it by the third, and three seconds later the toast is idle and its container
        // hidden.
        Assert.Equal("Got [FF7900]food_item_bread[-] x3", label.text);

        Engine.Run(1f);
        Assert.Equal("Got [FF7900]food_item_bread[-] x3", label.text);
        Engine.Run(1f);
        Assert.Equal("Got [FFF468]coins[-] x50", label.text);
        Engine.Run(3f);
        Assert.False(toast.isAnimating);
        Assert.False(toast.transform.Find("containerWidget").gameObject.activeSelf);
    }

    [Fact]
    public void ThePlayersSpeedFollowsTheSlowestFollowerAndTheBuff()
    {
        Game.Boot();
        NpcController mom = Game.Meet("PlayerLivingRoom", "mom", 25);
        PlayerMovement player = Main.PlayerManager.PlayerMovement;
        Assert.Equal(3.5f, player.agent.speed);

        // Mom's errand takes the sister along, who walks slower.
        Game.Talk(mom, "Mission");
        Game.Continue();
        // 3.5 times 0.8 gives 2.8 while the slower sister follows.
        Assert.Equal(3.5f * 0.8f, player.agent.speed);

        PutQuestItem(new Vector3(2, 0, 0), "ItemAmountChange('tool_item_superboots', 1)").OnPointerClick(new PointerEventData(null));
        Engine.Run(3f);
        // 2.8 times 1.5 gives 4.2, compared to three decimals because float products are inexact.
        Assert.Equal(3.5f * 0.8f * 1.5f, player.agent.speed, 3);
    }
}
