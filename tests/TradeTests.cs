using System;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class TradeTests
{
    /// <summary>
    /// A room with a portal to arrive at and the main camera; an hour on, the character's schedule has
    /// put them there. The general UI root is shown, as while the player walks around.
    /// </summary>
    internal static NpcController Meet(string sceneName, string npcName)
    {
        Action<Scene> putCamera = scene =>
        {
            var camera = Object.Instantiate(Resources.Load<CameraController>("Prefabs/World/MainCamera"));
            camera.player = new GameObject("CameraTarget");
            camera.gameObject.SetActive(true);
        };
        Engine.SceneLoading += putCamera;
        Game.LoadScene(sceneName, Vector3.zero);
        Engine.SceneLoading -= putCamera;
        Engine.Run(1.5f);
        Main.ClockManager.TimeSkip(1);
        Engine.Run(1.5f);
        return Main.NpcManager.NpcControllerInSceneList.Single(npc => npc.name == npcName);
    }

    /// <summary>
    /// Opens the character's trade panel as the conversation's choice does; it is set up once the
    /// conversation is over.
    /// </summary>
    internal static T OpenPanel<T>(NpcTradeItemBehaviour behaviour) where T : TradeItemController
    {
        behaviour.OpenPanel();
        Engine.Step(2);
        return Main.UIManager.generalRoot.GetComponentInChildren<T>();
    }

    private static TradeItemCell[] Cells(Component panel, string side) =>
        panel.transform.Find(side).GetComponentsInChildren<TradeItemCell>();

    private static string NameOf(TradeItemCell cell) => cell.transform.Find("nameLabel").GetComponent<UILabel>().text;

    internal static void ClickCell(Component panel, string side, string itemName, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Cells(panel, side).First(cell => NameOf(cell) == itemName).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Engine.Step();
        }
    }

    internal static void Trade(Component panel)
    {
        panel.transform.Find("tradeButton").SendMessage("OnClick");
        Engine.Run(1f);
    }

    private static string Text(Component panel, string label) => panel.transform.Find(label).GetComponent<UILabel>().text;

    private static int Amount(string item) => Main.ItemManager.ItemPod.ItemBeanDict[item].Amount;

    private static int Coin => Main.PlayerManager.Player.PlayerBean.Coin;

    [Fact]
    public void TheShopChargesTheDiscountedPriceWhileTheDiscountCardIsHeld()
    {
        Game.Boot();
        NpcController neng = Meet("PlayerHouse", "neng");
        Lua.Run("ItemAmountChange('tool_item_discountcard', 1)");
        Main.PlayerManager.Player.PlayerBean.Coin = 35;
        int bread = Amount("food_item_bread");

        var shop = OpenPanel<BuyItemController>(neng.GetComponent<NpcBuyShopBehaviour>());
        Assert.True(Main.ClockManager.IsTimeStop);
        Assert.Equal(new[] { "hair_punk", "food_item_bread", "seed_item_tomato" }, Cells(shop, "npcSideGrid").Select(NameOf));
        ClickCell(shop, "npcSideGrid", "food_item_bread", 2);
        Assert.Equal("40 -> 32", Text(shop, "priceLabel"));
        Trade(shop);

        Assert.Equal(3, Coin);
        Assert.Equal(bread + 2, Amount("food_item_bread"));
        Assert.False(shop);
        Assert.False(Main.ClockManager.IsTimeStop);
    }

    [Fact]
    public void EquipmentLockedByFriendshipCannotBeBoughtUntilTheFriendPointsAreReached()
    {
        Game.Boot();
        // Her shop data names the equipment panel and its title.
        NpcBuyShopBehaviourBean shopData = Main.NpcManager.NpcPod.NpcBeanList.Single(npc => npc.Name == "neng").BuyShopBehaviour;
        shopData.isEquipmentPanel = true;
        shopData.titleName = "shop_equipment";
        NpcController neng = Meet("PlayerHouse", "neng");
        var behaviour = neng.GetComponent<NpcBuyShopBehaviour>();
        neng.NpcBean.FriendPoint = 9;

        var shop = OpenPanel<BuyEquipmentController>(behaviour);
        Assert.Equal("shop_equipment", Text(shop, "titleShopLabel"));
        TradeItemCell punk = Cells(shop, "npcSideGrid").Single();
        Assert.Equal("hair_punk", NameOf(punk));
        Assert.True(punk.transform.Find("lockObject").gameObject.activeSelf);
        Assert.Equal("10", Text(punk, "lockFriendPointLabel"));
        ClickCell(shop, "npcSideGrid", "hair_punk");
        Trade(shop);
        Assert.Equal(500, Coin);
        Assert.Equal(0, Amount("hair_punk"));

        neng.NpcBean.FriendPoint = 10;
        shop = OpenPanel<BuyEquipmentController>(behaviour);
        Assert.False(Cells(shop, "npcSideGrid").Single().transform.Find("lockObject").gameObject.activeSelf);
        ClickCell(shop, "npcSideGrid", "hair_punk");
        Trade(shop);
        Assert.Equal(300, Coin);
        Assert.Equal(1, Amount("hair_punk"));
        Assert.Empty(Cells(OpenPanel<BuyEquipmentController>(behaviour), "npcSideGrid"));
    }

    [Fact]
    public void SellingPaysTheSalePriceAndTakesTheItems()
    {
        Game.Boot();
        NpcController neng = Meet("PlayerHouse", "neng");

        var shop = OpenPanel<SaleItemController>(neng.GetComponent<NpcSaleShopBehaviour>());
        Assert.Equal(new[] { "food_item_bread" }, Cells(shop, "playerSideGrid").Select(NameOf));
        ClickCell(shop, "playerSideGrid", "food_item_bread", 2);
        Assert.Empty(Cells(shop, "playerSideGrid"));
        Assert.Equal("20", Text(shop, "priceLabel"));
        Trade(shop);

        Assert.Equal(520, Coin);
        Assert.Equal(0, Amount("food_item_bread"));
    }

    [Fact]
    public void AGiftRaisesFriendPointsByTasteUpToTheDailyCap()
    {
        Game.Boot();
        NpcController mom = Meet("PlayerLivingRoom", "mom");
        Lua.Run("ItemAmountChange('food_item_tomato', 1)");
        Lua.Run("ItemAmountChange('food_item_bread', 3)");
        var give = mom.GetComponent<NpcGiveBehaviour>();

        var gift = OpenPanel<SendGiftController>(give);
        ClickCell(gift, "playerSideGrid", "food_item_tomato");
        ClickCell(gift, "playerSideGrid", "food_item_bread", 2);
        Trade(gift);
        Assert.Equal(10 + 10 + 2 * 5, mom.NpcBean.FriendPoint);
        Assert.Equal(0, Amount("food_item_tomato"));
        Assert.Equal(3, Amount("food_item_bread"));

        gift = OpenPanel<SendGiftController>(give);
        ClickCell(gift, "playerSideGrid", "food_item_bread", 3);
        Trade(gift);
        Assert.Equal(10 + 30, mom.NpcBean.FriendPoint);
        Assert.Equal(0, Amount("food_item_bread"));
    }

    [Fact]
    public void RockPaperScissorsKeepsTheStreakAndLeavingPaysFriendPointsAndTime()
    {
        Game.Boot();
        NpcController sister = Meet("School", "sister");
        PlayGamePanelController game = Main.UIManager.playGamePanelController;
        Transform container = game.transform.Find("Container");
        Animator panelAnimator = game.transform.Find("panelAnimator").GetComponent<Animator>();
        int friendPoint = sister.NpcBean.FriendPoint;
        DateTime start = Main.ClockManager.CurrentTime;

        // A conversation's sequence starts the game with the character listening.
        Sequencer.Play(Main.DialogueSystemController.gameObject, "PlayGame()", Main.CharacterManager.PlayerMovement.transform, sister.transform);
        Engine.Step();
        Assert.True(container.gameObject.activeInHierarchy);
        int streak = 0;
        for (int round = 0; round < 6; round++)
        {
            container.Find("Rock").SendMessage("OnClick");
            var result = (PlayGameResultType)panelAnimator.GetInteger("Result");
            string npcAttack = result == PlayGameResultType.Win ? "Scissors" : result == PlayGameResultType.Lose ? "Paper" : "Rock";
            Assert.True(container.Find("PlayerRock").gameObject.activeSelf);
            Assert.Equal(new[] { "Npc" + npcAttack },
                new[] { "NpcRock", "NpcPaper", "NpcScissors" }.Where(n => container.Find(n).gameObject.activeSelf));
            streak = result == PlayGameResultType.Win ? streak + 1 : result == PlayGameResultType.Lose ? 0 : streak;
            Assert.Equal(streak, DialogueLua.GetVariable("WinStreak").AsInt);
        }
        container.Find("Exit").SendMessage("OnClick");

        Assert.False(container.gameObject.activeSelf);
        Assert.Equal(friendPoint + 3, sister.NpcBean.FriendPoint);
        Assert.InRange((Main.ClockManager.CurrentTime - start).TotalMinutes, 6 * 1.5, 6 * 1.5 + 1);
    }
}
