/*
 * Converts item data into trade entries and applies finished trades to the inventory. After
 * changing amounts, it rebuilds the item and buff pods.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TradeManager : MonoBehaviour
{
	const int NPC_ITEM_AMOUNT = 99;

	/// <summary>
	/// Player entries start with the item's full inventory amount and are flagged as player-owned.
	/// </summary>
	public List<ItemTradeBean> ConvertPlayerItemBeanToItemTradeBeanList(List<ItemBean> itemList)
	{
		return itemList.Select(itemBean => new ItemTradeBean(itemBean, amount: itemBean.Amount, isPlayerItem: true)).ToList();
	}

	/// <summary>
	/// Every ID gets the same amount, 1 unless given.
	/// </summary>
	public List<ItemTradeBean> ConvertItemIDToItemTradeBeanList(List<int> itemIDs, int amountOfAll = 1)
	{
		return itemIDs.Select(id => ItemTradeBean.CreateTradeBeanFromID(id, amountOfAll)).ToList();
	}

	public void AddItemTrade(List<ItemTradeBean> itemTradeBeanList)
	{
		// Bought amounts are added straight onto the shared ItemBean. Then the item pod is
		// rebuilt, and the buffs with it.
		itemTradeBeanList.ForEach(itemTrade => { itemTrade.ItemBean.Amount += itemTrade.Amount; });

		Main.SetupItemPod();
		Main.SetupBuffPod();
	}

	public void RemoveItemTrade(List<ItemTradeBean> itemTradeBeanList)
	{
		// Mirrors AddItemTrade, lowering the amounts instead.
		itemTradeBeanList.ForEach(itemTrade => { itemTrade.ItemBean.Amount -= itemTrade.Amount; });

		Main.SetupItemPod();
		Main.SetupBuffPod();
	}
}
