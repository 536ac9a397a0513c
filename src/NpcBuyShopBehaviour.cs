/*
 * Opens a buy panel for the NPC, choosing the equipment or item prefab by IsEquipmentPanel.
 * Offered items come from the NPC's BuyShopBehaviour bean. Unlock conditions are checked against
 * the friend points of NPCs looked up by ID in the NpcManager's list.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class NpcBuyShopBehaviour : NpcTradeItemBehaviour {

  /// <summary>
  /// Quantity given to every listed item when it is converted to a trade bean.
  /// </summary>
  private const int AMOUNT = 9999;
  private const string BUY_PANEL_PATH = "Prefabs/Trade/ShopBuyPanel";
  private const string BUY_EQUIPMENT_PANEL_PATH = "Prefabs/Trade/ShopBuyEquipmentPanel";

  private static BuyItemController buyPanelPrefab;
  private static BuyEquipmentController buyEquipmentPanelPrefab;

  public bool IsEquipmentPanel { get; set; }
  public string TitleName { get; set; }

  [RuntimeInitializeOnLoadMethod]
  public static void Init() {
    buyPanelPrefab = Resources.Load<BuyItemController>(BUY_PANEL_PATH);
    buyEquipmentPanelPrefab = Resources.Load<BuyEquipmentController>(BUY_EQUIPMENT_PANEL_PATH);
  }

  private List<NpcBean> NpcBeanList {
    get {
      return Main.NpcManager.NpcPod.NpcBeanList;
    }
  }

  protected override TradeItemController GetPanelPrefab() {
    if (IsEquipmentPanel) {
      return buyEquipmentPanelPrefab;
    }
    return buyPanelPrefab;
  }

  /// <summary>
  /// The item shop lists the items whose unlock conditions hold; the equipment panel lists every
  /// configured item, drawing the locked ones locked, and leaves out items the player already has.
  /// </summary>
  protected override TradePackageBean CreateCustomeTradePackage() {
    // Equipment panels skip the unlock filter here. Item shops call UnlockFilter for each entry.
    var itemIDList = NpcBean.BuyShopBehaviour.items.Where(x => IsEquipmentPanel || UnlockFilter(x)).Select(x => x.itemID)
        .ToList();
    var itemTradeBeanList = Main.TradeManager.ConvertItemIDToItemTradeBeanList(itemIDList, AMOUNT);

    if (IsEquipmentPanel) {
      // Only the equipment panel drops items the player already owns.
      itemTradeBeanList.RemoveAll(item => item.ItemBean.IsHave);
    }

    // The full configured list is passed, including entries filtered out above, so the panel can
    // see every entry's conditions.
    var itemBuyParserBeanList = NpcBean.BuyShopBehaviour.items;
    return CreateTradePackage(GetEmptyTradeBean(), itemTradeBeanList, itemBuyParserBeanList, TitleName);
  }

  private bool UnlockFilter(NpcItemBuyBehaviourParserBean buyItem) {
    var isUnlock = true;
    // A null or empty condition list means the item is unlocked.
    if (buyItem.unlockConditions.IsNotNullOrEmpty()) {
      // Every condition must hold. For example, with needs of npc 3 ≥ 10 and npc 5 ≥ 20, points of
      // 12 and 15 leave the item locked.
      isUnlock = buyItem.unlockConditions.All(HowToUnlock);
    }
    return isUnlock;
  }

  private bool HowToUnlock(BuyShopItemUnlockConditionParserBean unlockCondition) {
    var npcBean = FindMatchIDNpcBean(unlockCondition.npcID);
    return npcBean.FriendPoint >= unlockCondition.friendPoint;
  }

  private NpcBean FindMatchIDNpcBean(int npcID) {
    return NpcBeanList.Find(npcBean => npcBean.ID == npcID);
  }
}
