/*
 * Checks the NPC trade panels: buying with a discount, equipment locked by friendship, selling,
 * gifts under a daily cap, and rock-paper-scissors. A conversation reply opens a panel, Panel
 * fetches it, ClickCell moves items by name between the NPC and player grids, and Trade presses
 * the trade button and waits. Results are read from the player's coins, the item amounts in the
 * item catalogue and the NPC's friend points.
 */
using System;
using System.Globalization;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

public class TradeTests
{
    /// <summary>
    /// The trade panel the conversation's reply opened, the only one; it is set up once the
    /// conversation is over.
    /// </summary>
    internal static T Panel<T>() where T : TradeItemController
    {
        Engine.Step(2);
        // Assert.Single fails on zero or several panels, and IsType demands that exact type and
        // not a subclass.
        return Assert.IsType<T>(Assert.Single(Main.UIManager.generalRoot.GetComponentsInChildren<TradeItemController>()));
    }

    /// <summary>
    /// Without includeInactive, inactive cells are left out.
    /// </summary>
    private static TradeItemCell[] Cells(Component panel, string side) =>
        panel.transform.Find(side).GetComponentsInChildren<TradeItemCell>();

    private static string NameOf(TradeItemCell cell) => cell.transform.Find("nameLabel").GetComponent<UILabel>().text;

    internal static void ClickCell(Component panel, string side, string itemName, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            // The cells are looked up again on each round, so a click that removes or rebuilds
            // cells is seen; First throws if no cell has that name.
            Cells(panel, side).First(cell => NameOf(cell) == itemName).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Engine.Step();
        }
    }

    internal static void Trade(Component panel)
    {
        panel.transform.Find("tradeButton").SendMessage("OnClick");
        // One second lets the trade finish and the panel close.
        Engine.Run(1f);
    }

    private static string Text(Component panel, string label) => panel.transform.Find(label).GetComponent<UILabel>().text;

    internal static ItemBean Item(string item) => Main.ItemManager.ItemPod.ItemBeanDict[item];

    internal static int Coin => Main.PlayerManager.Player.PlayerBean.Coin;

    [Fact]
    public void TheShopChargesTheDiscountedPriceWhileTheDiscountCardIsHeld()
    {
        // On a device whose locale writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Game.Boot();
        NpcController neng = Game.Meet("PlayerHouse", "neng");
        Item("tool_item_discountcard").Amount = 1;
        Main.PlayerManager.Player.PlayerBean.Coin = 35;
        int bread = Item("food_item_bread").Amount;

        Game.Talk(neng, "Shop");
        var shop = Panel<BuyItemController>();
        // The clock stops while the shop is open and runs again after the trade.
        Assert.True(Main.ClockManager.IsTimeStop);
        Assert.Equal(new[] { "tool_item_superboots", "food_item_bread", "seed_item_tomato" }, Cells(shop, "npcSideGrid").Select(NameOf));
        ClickCell(shop, "npcSideGrid", "food_item_bread", 2);
        // Two breads at 20 each cost 40, discounted to 32, so 35 coins leave 3.
        Assert.Equal("40 -> 32", Text(shop, "priceLabel"));
        Trade(shop);

        Assert.Equal(3, Coin);
        Assert.Equal(bread + 2, Item("food_item_bread").Amount);
        // Unity's bool conversion of a destroyed object is false, so this checks that the panel
        // was destroyed.
        Assert.False(shop);
        Assert.False(Main.ClockManager.IsTimeStop);
    }

    [Fact]
    public void EquipmentLockedByFriendshipCannotBeBoughtUntilTheFriendPointsAreReached()
    {
        Game.Boot();
        NpcController doctor = Game.Meet("ClockTower", "drkhamthorn", 2);
        doctor.NpcBean.FriendPoint = 9;

        Game.Talk(doctor, "Shop");
        var shop = Panel<BuyEquipmentController>();
        Assert.Equal("shop_equipment", Text(shop, "titleShopLabel"));
        Assert.Equal(new[] { "body_school", "hair_punk" }, Cells(shop, "npcSideGrid").Select(NameOf));
        TradeItemCell punk = Cells(shop, "npcSideGrid").Last();
        Assert.True(punk.transform.Find("lockObject").gameObject.activeSelf);
        // The punk hair needs 10 friend points and the doctor has 9, so the trade buys nothing and
        // the coins stay at 500.
        Assert.Equal("10", Text(punk, "lockFriendPointLabel"));
        ClickCell(shop, "npcSideGrid", "hair_punk");
        Trade(shop);
        Assert.Equal(500, Coin);
        Assert.Equal(0, Item("hair_punk").Amount);

        doctor.NpcBean.FriendPoint = 10;
        Game.Talk(doctor, "Shop");
        shop = Panel<BuyEquipmentController>();
        Assert.False(Cells(shop, "npcSideGrid").Last().transform.Find("lockObject").gameObject.activeSelf);
        ClickCell(shop, "npcSideGrid", "hair_punk");
        Trade(shop);
        // At 10 points the hair costs 200, taking 500 down to 300.
        Assert.Equal(300, Coin);
        Assert.Equal(1, Item("hair_punk").Amount);
        Game.Talk(doctor, "Shop");
        // Hair the player already owns is no longer offered.
        Assert.Equal(new[] { "body_school" }, Cells(Panel<BuyEquipmentController>(), "npcSideGrid").Select(NameOf));
    }

    [Fact]
    public void SellingPaysTheSalePriceAndTakesTheItems()
    {
        Game.Boot();
        NpcController sister = Game.Meet("School", "sister");

        Game.Talk(sister, "Sell");
        var shop = Panel<SaleItemController>();
        Assert.Equal(new[] { "food_item_bread" }, Cells(shop, "playerSideGrid").Select(NameOf));
        // Two clicks move both breads across, emptying the player's grid for a sale of 20, which
        // brings 500 to 520.
        ClickCell(shop, "playerSideGrid", "food_item_bread", 2);
        Assert.Empty(Cells(shop, "playerSideGrid"));
        Assert.Equal("20", Text(shop, "priceLabel"));
        Trade(shop);

        Assert.Equal(520, Coin);
        Assert.Equal(0, Item("food_item_bread").Amount);
    }

    [Fact]
    public void AGiftRaisesFriendPointsByTasteUpToTheDailyCapWhichTheGoldenBowlRaises()
    {
        Game.Boot();
        NpcController mom = Game.Meet("PlayerLivingRoom", "mom");
        Item("food_item_tomato").Amount = 1;
        Item("food_item_bread").Amount = 10;
        Item("tool_item_goldenbowl").Amount = 1;

        Game.Talk(mom, "Give a gift");
        var gift = Panel<SendGiftController>();
        ClickCell(gift, "playerSideGrid", "food_item_tomato");
        ClickCell(gift, "playerSideGrid", "food_item_bread", 8);
        Trade(gift);
        // Her favourite counts 10 and bread 5 each: 50, the cap of 30 a day that the bowl raises by 20.
        Assert.Equal(10 + 10 + 8 * 5, mom.NpcBean.FriendPoint);
        Assert.Equal(0, Item("food_item_tomato").Amount);
        Assert.Equal(2, Item("food_item_bread").Amount);

        Game.Talk(mom, "Give a gift");
        gift = Panel<SendGiftController>();
        ClickCell(gift, "playerSideGrid", "food_item_bread", 2);
        Trade(gift);
        // At the raised cap of 50 a day, two more breads add no points but are still taken.
        Assert.Equal(10 + 50, mom.NpcBean.FriendPoint);
        Assert.Equal(0, Item("food_item_bread").Amount);
    }

    [Fact]
    public void RockPaperScissorsKeepsTheStreakAndLeavingPaysFriendPointsAndTime()
    {
        Game.Boot();
        NpcController sister = Game.Meet("School", "sister");
        PlayGamePanelController game = Main.UIManager.playGamePanelController;
        Transform container = game.transform.Find("Container");
        Animator panelAnimator = game.transform.Find("panelAnimator").GetComponent<Animator>();
        int friendPoint = sister.NpcBean.FriendPoint;

        Game.Talk(sister, "Rock-paper-scissors");
        DateTime start = Main.ClockManager.CurrentTime;
        Assert.True(container.gameObject.activeInHierarchy);
        int streak = 0;
        for (int round = 0; round < 6; round++)
        {
            container.Find("Rock").SendMessage("OnClick");
            var result = (PlayGameResultType)panelAnimator.GetInteger("Result");
            // A player always playing Rock wins against Scissors and loses to Paper, so the result
            // tells which hand the NPC showed.
            string npcAttack = result == PlayGameResultType.Win ? "Scissors" : result == PlayGameResultType.Lose ? "Paper" : "Rock";
            Assert.True(container.Find("PlayerRock").gameObject.activeSelf);
            Assert.Equal(new[] { "Npc" + npcAttack },
                new[] { "NpcRock", "NpcPaper", "NpcScissors" }.Where(n => container.Find(n).gameObject.activeSelf));
            // A win adds to the streak, a loss resets it to 0 and a draw keeps it.
            streak = result == PlayGameResultType.Win ? streak + 1 : result == PlayGameResultType.Lose ? 0 : streak;
            Assert.Equal(streak, DialogueLua.GetVariable("WinStreak").AsInt);
        }
        container.Find("Exit").SendMessage("OnClick");

        Assert.False(container.gameObject.activeSelf);
        Assert.Equal(friendPoint + 3, sister.NpcBean.FriendPoint);
        // Six rounds at 1.5 minutes each come to 9 minutes, with up to one more minute of slack.
        Assert.InRange((Main.ClockManager.CurrentTime - start).TotalMinutes, 6 * 1.5, 6 * 1.5 + 1);
    }
}
