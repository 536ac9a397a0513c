/*
 * One buy-shop entry: an item ID and conditions that must all hold.
 */
using System.Collections.Generic;

[System.Serializable]
public class NpcItemBuyBehaviourParserBean {
  public int itemID;
  public List<BuyShopItemUnlockConditionParserBean> unlockConditions;
}
