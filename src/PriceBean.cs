/*
 * An item price pair whose final values apply the Discount and OverCharge buffs when the player
 * owns them.
 */
using UnityEngine;

public class PriceBean
{
    public PriceBean(int buyPrice, int salePrice)
    {
        this.BuyPrice = buyPrice;
        this.SalePrice = salePrice;
    }

    public int BuyPrice { get; private set; }
    public int SalePrice { get; private set; }

    public int FinalBuyPrice
    {
        get {
            BuffBean buff = Main.BuffManager.BuffBeanDict[BuffType.Discount];
            float discountBuffValue = 1 - (!buff.IsHave ? 0 : buff.GetValueAsFloat);
            // Rounds up: 99 with a 0.15 discount is 84.15, charged as 85.
            return Mathf.CeilToInt(BuyPrice * discountBuffValue);
        }
    }

    public int FinalSalePrice
    {
        get
        {
            BuffBean buff = Main.BuffManager.BuffBeanDict[BuffType.OverCharge];
            float overchargeBuffValue = 1 + (!buff.IsHave ? 0 : buff.GetValueAsFloat);
            // Rounds down: 45 with a 0.2 overcharge gives 54. Without the buff, the price is
            // unchanged.
            return Mathf.FloorToInt(SalePrice * overchargeBuffValue);
        }
    }
}
