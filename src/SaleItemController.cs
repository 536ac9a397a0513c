/*
 * Runs the sell-to-NPC trade screen. The NPC grid holds what the player offers to sell, priced
 * with SaleItemPriceCalculator. A trade needs at least one item there; success plays a sound,
 * credits the final sale total, takes the items out of the inventory and saves.
 */
using UnityEngine;

public class SaleItemController : TradeItemController
{
	[SerializeField] UILabel priceLabel;
	[SerializeField] UILabel noItemLabel;
	[SerializeField] AudioClip tradeSound;

	protected override bool CheckIsOnTradeSuccess()
	{
		return npcItemList.Count > 0;
	}

	protected override void OnTradeSuccess()
	{
		Main.JallalixSoundManager.PlaySound(tradeSound);

		var finalPriceOfItemList = this.GetSumFinalSalePrice();
		Main.PlayerManager.Player.PlayerBean.Coin += finalPriceOfItemList;

		this.UpdatePlayerCoinLabel();

		// Lowers the inventory's ItemBean amounts by the sold amounts and rebuilds the item and
		// buff pods.
		Main.TradeManager.RemoveItemTrade(this.npcItemList);

		Main.SaveManager.Save(true);
	}

	protected override void OnTradeFail()
	{
		base.OnTradeFail();

		this.noItemLabel.enabled = true;
	}

	protected override void OnChange()
	{
		var overchargeBuff = Main.BuffManager.BuffBeanDict[BuffType.OverCharge];
		// With the OverCharge buff the label reads "base -> final", e.g. "300 -> 360"; without it,
		// only the final price.
		var basePriceText = !overchargeBuff.IsHave ? string.Empty : GetSumSalePrice().ToCurrency() + " -> ";

		var finalPriceText = GetSumFinalSalePrice().ToCurrency();
		this.priceLabel.text = basePriceText + finalPriceText;
	}

	private int GetSumSalePrice()
	{
		var calculator = new SaleItemPriceCalculator();
		return calculator.CalculateSalePrice(this.npcItemList);
	}
	
	private int GetSumFinalSalePrice()
	{
		var calculator = new SaleItemPriceCalculator();
		return calculator.CalculateFinalSalePrice(this.npcItemList);
	}
}
