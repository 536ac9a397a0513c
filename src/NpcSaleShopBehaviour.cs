/*
 * Sale-shop trade for an NPC. It loads the sale panel prefab at startup and offers the player's
 * owned consumables, leaving the NPC side empty.
 */
using UnityEngine;

public class NpcSaleShopBehaviour : NpcTradeItemBehaviour {

  private const string SALE_PANEL_PATH = "Prefabs/Trade/ShopSalePanel";

  private static SaleItemController salePanelPrefab;

  [RuntimeInitializeOnLoadMethod]
  public static void Init() {
    salePanelPrefab = Resources.Load<SaleItemController>(SALE_PANEL_PATH);
  }

  protected override TradeItemController GetPanelPrefab() {
    return salePanelPrefab;
  }

  protected override TradePackageBean CreateCustomeTradePackage() {
    return CreateTradePackage(
        GetPlayerTradeBean()
        , GetEmptyTradeBean()
    );
  }
}
