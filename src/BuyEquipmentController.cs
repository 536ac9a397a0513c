/*
 * Runs the equipment shop trade screen, where two grids list the player's items and the NPC's
 * items, and clicking a cell moves one unit to the other list. CellClick updates both lists, calls
 * OnChange, then DrawAllSection clears and rebuilds both grids. Each NPC cell is checked with
 * CheckItem against that item's unlock conditions, which compare an NPC's friend points with a
 * required value. Locked cells are drawn with their unmet condition and get no click handler.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public class BuyEquipmentController : BuyItemController
{
    public override void DrawAllSection()
    {
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(playerSideGrid.gameObject);
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(npcSideGrid.gameObject);

        // Unlocked items come first, because true sorts ahead under descending order. Then items
        // sort by equipment type ascending, then by price with the dearest first. Two unlocked
        // items of one type priced 500 and 200 list as 500, 200.
        npcItemList = npcItemList
            .OrderByDescending((x) => CheckItem(x.ItemBean, npcItemParserBeanList) == null)
            .ThenBy((x) => ((EquipmentBean)x.ItemBean).Type)
            .ThenByDescending((x) => x.ItemBean.PriceBean.BuyPrice)
            .ToList();

        // A null parser list marks the player grid, so DrawCell takes the base path for it.
        DrawSection(playerItemList, playerSideGrid, shortTradeCellPrefab, null);
        DrawSection(npcItemList, npcSideGrid, longTradeCellPrefab, npcItemParserBeanList);
    }

    protected override void DrawCell(ItemTradeBean itemTrade, UIGrid parent, TradeItemCell cellPrefab, List<NpcItemBuyBehaviourParserBean> itemParserBeanList)
    {
        if(itemParserBeanList.IsNull())
        {
            base.DrawCell(itemTrade, parent, cellPrefab, itemParserBeanList);
        }
        else
        {
            var unlockCondition = CheckItem(itemTrade.ItemBean, itemParserBeanList);
            var cellObj = MonoSingleton<GameObjectUtil>.Instance.AddChild(parent.gameObject, cellPrefab);
            cellObj.Draw(itemTrade, true, unlockCondition);

            // Only unlocked cells get a click handler, so locked cells do nothing when clicked.
            if (unlockCondition.IsNull())
            {
                UIEventListener.Get(cellObj.gameObject).onClick = (go) =>
                {
                    CellClick(itemTrade);
                };
            }
        }
    }

    protected override void CellClick(ItemTradeBean itemTrade)
    {
        var isPlayerItem = itemTrade.IsPlayerItem;
        var sourceItems = !isPlayerItem ? npcItemList : playerItemList;
        var destItems = !isPlayerItem ? playerItemList : npcItemList;

        var foundItem = destItems.Find(x => x.ItemBean.ID == itemTrade.ItemBean.ID);

        // Moving an item merges into an existing stack on the other side; either way the source
        // item leaves its side.
        if (foundItem.IsNotNull()) foundItem.Amount += 1;
        else
        {
            // The new entry carries the opposite side flag, so a later click on it moves it back.
            destItems.Add(new ItemTradeBean(itemTrade.ItemBean, 1, !isPlayerItem));
        }
        sourceItems.Remove(itemTrade);

        OnChange();

        DrawAllSection();
    }

    private BuyShopItemUnlockConditionParserBean CheckItem(ItemBean item, List<NpcItemBuyBehaviourParserBean> itemParserBeanList)
    {
        var itemParserBean = itemParserBeanList.Find(x => x.itemID == item.ID);

        BuyShopItemUnlockConditionParserBean unlockCondition = null;

        if (itemParserBean.unlockConditions.IsNotNullOrEmpty())
        {
            // Returns the first condition the NPC has not met. A condition needing 30 points while
            // the NPC holds 20 is returned. Null means every condition is met or none exist.
            unlockCondition = itemParserBean.unlockConditions.Find(x => FindMatchIDNpcBean(x.npcID).FriendPoint < x.friendPoint);
        }

        return unlockCondition;
    }

    private NpcBean FindMatchIDNpcBean(int npcID)
    {
        return Main.NpcManager.NpcPod.NpcBeanList.Find((npcBean) => npcBean.ID == npcID);
    }
}
