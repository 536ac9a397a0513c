/*
 * Gift-giving trade for an NPC. It loads the send-gift panel prefab at startup and fills the panel
 * with the player's owned consumables, leaving the NPC side empty.
 */
using UnityEngine;

public class NpcGiveBehaviour : NpcTradeItemBehaviour {

  private const string SEND_GIFT_PANEL_PATH = "Prefabs/Trade/SendGiftPanel";

  private static SendGiftController sendGiftPanelPrefab;

  [RuntimeInitializeOnLoadMethod]
  public static void Init() {
    sendGiftPanelPrefab = Resources.Load<SendGiftController>(SEND_GIFT_PANEL_PATH);
  }

  protected override TradeItemController GetPanelPrefab() {
    return sendGiftPanelPrefab;
  }

  protected override TradePackageBean CreateCustomeTradePackage() {
    return CreateTradePackage(
        GetPlayerTradeBean()
        , GetEmptyTradeBean()
    );
  }
}
