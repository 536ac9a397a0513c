/*
 * Totals a buy basket by multiplying each entry's unit price by its amount and summing into an int
 * that starts at 0, so an empty list costs 0.
 */
using System.Collections.Generic;
using System.Linq;

public class BuyItemPriceCalculator
{
    /// <summary>
    /// Uses the undiscounted BuyPrice; the controller shows this only as the "before" figure.
    /// </summary>
    public int CalculateBuyPrice(List<ItemTradeBean> itemTradeBeanList)
    {
        var priceMaps = itemTradeBeanList.Select(itemTrade => new { BuyPrice = itemTrade.ItemBean.PriceBean.BuyPrice, Amount = itemTrade.Amount });
        return priceMaps.Aggregate(0, (sum, map) => sum + (map.BuyPrice * map.Amount));
    }

    /// <summary>
    /// Example: two entries, 3 × 50 and 1 × 20, give 170 at the final price.
    /// </summary>
    public int CalculateFinalBuyPrice(List<ItemTradeBean> itemTradeBeanList)
    {
        var priceMaps = itemTradeBeanList.Select(itemTrade => new { FinalBuyPrice = itemTrade.ItemBean.PriceBean.FinalBuyPrice, Amount = itemTrade.Amount });
        return priceMaps.Aggregate(0, (sum, map) => sum + (map.FinalBuyPrice * map.Amount));
    }
}
