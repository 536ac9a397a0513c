/*
 * Shared flow for NPC trade panels. A subclass supplies the panel prefab and its trade package.
 * OpenPanel creates the panel at once and marks the NPC as trading. It then waits until the
 * conversation has ended plus one frame, hides the main UI, points the camera at the NPC, stops
 * the clock and builds the package to initialise the panel.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine.EventSystems;
using UnityEngine;

public abstract class NpcTradeItemBehaviour : HumanNpcBehaviour {

  protected abstract TradeItemController GetPanelPrefab();
  protected abstract TradePackageBean CreateCustomeTradePackage();

  public void OpenPanel() {
    var uiManager = Main.UIManager;
    var tradeRoot = uiManager.generalRoot;
    var tradeItemController = MonoSingleton<GameObjectUtil>.Instance
      .AddChild<TradeItemController>(tradeRoot.gameObject, GetPanelPrefab());

    var npcController = GetComponent<NpcController>();
    // IsTrading makes NpcController.WalkToDestroy wait for the trade.
    npcController.IsTrading = true;

    npcController.WaitToFinishConversation()
      .ContinueWith(Observable.TimerFrame(1))
      .Subscribe(_ => {
        uiManager.SetActiveMainUIPanel(false);

        var cameraController = MonoInstance<CameraUtil>.Instance.MainCamera.GetComponent<CameraSequenceController>();
        cameraController.LookAt(gameObject);

        Main.ClockManager.IsTimeStop = true;

        // The package is built only when shown, so it reflects the state after the conversation.
        var tradePackage = CreateCustomeTradePackage();
        tradeItemController.Init(tradePackage);
      })
      .AddTo(this);
  }

  protected TradePackageBean CreateTradePackage(List<ItemTradeBean> playerTradeBeanList, List<ItemTradeBean> npcItemList, List<NpcItemBuyBehaviourParserBean> npcItemBuyParserBeanList = null, string titleShop = "") {
    TradePackageBean tradePackage = new TradePackageBean();
    tradePackage.npcGameObject = gameObject;
    tradePackage.npc = NpcBean;
    tradePackage.playerItemList = playerTradeBeanList;
    tradePackage.npcItemList = npcItemList;
    tradePackage.npcItemParserBeanList = npcItemBuyParserBeanList;
    tradePackage.title = titleShop;
    return tradePackage;
  }

  protected List<ItemTradeBean> GetPlayerTradeBean() {
    var playerItemBeanList = Main.ItemManager.ItemPod.ItemBeanList;
    // Only owned consumables are offered from the player's side.
    var canSaleList = playerItemBeanList.FindAll(x => x.IsHave && x.ItemType == ItemType.Consumable);
    return Main.TradeManager.ConvertPlayerItemBeanToItemTradeBeanList(canSaleList);
  }

  protected List<ItemTradeBean> GetEmptyTradeBean() {
    return new List<ItemTradeBean>();
  }
}
