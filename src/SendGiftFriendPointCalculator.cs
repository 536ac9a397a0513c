/*
 * Turns a list of gifted items into one friend-point total. The list is split into three groups:
 * favorites, then dislikes taken from what is left, then the rest as default. Each group's total
 * amount is multiplied by that group's per-item value, read from the Lua constant manager. The
 * three products are added together.
 */
using System.Collections.Generic;
using System.Linq;

public class SendGiftFriendPointCalculator
{
	/// <summary>
	/// Virtual, so a subclass can supply other per-item values without the Lua manager.
	/// </summary>
	public virtual int DefaultSendGiftFriendPoint {
		get
		{ 
			return Main.LuaConstantVariableManager.DefaultSendGiftFriendPoint;
		}
	}
	public virtual int FavoriteSendGiftFriendPoint {
		get
		{ 
			return Main.LuaConstantVariableManager.FavoriteSendGiftFriendPoint;
		}
	}
	public virtual int UnLikeSendGiftFriendPoint {
		get
		{ 
			return Main.LuaConstantVariableManager.UnlikeSendGiftFriendPoint;
		}
	}

	public int CalculateFriendPoint(List<ItemTradeBean> itemTradeBeanList, List<ItemBean> favoriteItemList, List<ItemBean> unlikeItemList)
	{
		// Works on a copy so the caller's list is never changed.
		var remainItemTradeBeanList = itemTradeBeanList.ToList();

		// Favorites are taken out first, so an item that is in both the liked and disliked lists
		// counts only as a favorite.
		var favoriteItemTradeBeanList = this.GetMatchItemTradeBean(favoriteItemList, remainItemTradeBeanList);
		remainItemTradeBeanList = remainItemTradeBeanList.Except(favoriteItemTradeBeanList).ToList();

		var unlikeItemTradeBeanList = this.GetMatchItemTradeBean(unlikeItemList, remainItemTradeBeanList);
		remainItemTradeBeanList = remainItemTradeBeanList.Except(unlikeItemTradeBeanList).ToList();

		var defaultFriendPoint = this.SumAmountToFriendPoint(remainItemTradeBeanList, DefaultSendGiftFriendPoint);
		var favoriteFriendPoint = this.SumAmountToFriendPoint(favoriteItemTradeBeanList, FavoriteSendGiftFriendPoint);
		var unlikeFriendPoint = this.SumAmountToFriendPoint(unlikeItemTradeBeanList, UnLikeSendGiftFriendPoint);

		// Example: 2 of a favorite and 3 plain items give 2 × Favorite + 3 × Default; the unlike
		// value applies to disliked items in the same way.
		return defaultFriendPoint + favoriteFriendPoint + unlikeFriendPoint;
	}

	/// <summary>
	/// Inner join on ItemBean.ID that keeps the trade entries whose item appears in itemToFindList.
	/// </summary>
	List<ItemTradeBean> GetMatchItemTradeBean(List<ItemBean> itemToFindList, List<ItemTradeBean> remainItemTradeBeanList)
	{
		return remainItemTradeBeanList.Join(
			itemToFindList,
			itemTrade => itemTrade.ItemBean.ID,
			item => item.ID,
			(itemTrade, favoriteItem) => itemTrade).ToList();
	}
	
	/// <summary>
	/// Counts units, not entries, so a single entry of amount 4 is worth four times the per-item
	/// value.
	/// </summary>
	int SumAmountToFriendPoint(List<ItemTradeBean> itemTradeBeanList, int sendGfitFriendPoint)
	{
		var sumAmount = itemTradeBeanList.Aggregate(0, (sum, itemTrade) => sum + itemTrade.Amount);
		return sumAmount * sendGfitFriendPoint;
	}
}
