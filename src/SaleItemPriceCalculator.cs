/*
 * Totals a sale basket as the sum of unit price times amount, in an int starting at 0, so an empty
 * list is worth 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SaleItemPriceCalculator
{
	public int CalculateSalePrice(List<ItemTradeBean> itemTradeBeanList)
	{
		var priceMaps = itemTradeBeanList.Select(itemTrade => new { SalePrice = itemTrade.ItemBean.PriceBean.SalePrice, Amount = itemTrade.Amount });
		return priceMaps.Aggregate(0, (sum, map) => sum + (map.SalePrice * map.Amount));
	}

	/// <summary>
	/// Uses FinalSalePrice, the amount actually credited to the player; e.g. 2 × 40 + 1 × 15 gives
	/// 95.
	/// </summary>
	public int CalculateFinalSalePrice(List<ItemTradeBean> itemTradeBeanList)
	{
		var priceMaps = itemTradeBeanList.Select(itemTrade => new { FinalSalePrice = itemTrade.ItemBean.PriceBean.FinalSalePrice, Amount = itemTrade.Amount });
		return priceMaps.Aggregate(0, (sum, map) => sum + (map.FinalSalePrice * map.Amount));
	}
}
