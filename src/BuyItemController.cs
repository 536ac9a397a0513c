/*
 * Runs the buy-from-NPC trade screen on top of TradeItemController. The NPC grid lists the shop's
 * goods, and the player grid is the basket, filled one unit per click. Each change re-prices the
 * basket with BuyItemPriceCalculator. A trade goes through only when the player's coins cover the
 * discounted total; the coins are then deducted, the items added to the inventory, the game saved
 * and one toast shown per item.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class BuyItemController : TradeItemController
{
	[SerializeField] UILabel priceLabel;
	[SerializeField] UILabel notEnoughLabel;

	void OnEnable()
	{
		// The shortage warning starts hidden each time the panel is enabled.
		notEnoughLabel.enabled = false;
	}

	public override void DrawAllSection()
	{
		MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(playerSideGrid.gameObject);
		MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(npcSideGrid.gameObject);

		// Re-sorted on every redraw, so after each click the most expensive goods stay first,
		// whatever order the package gave.
		npcItemList = npcItemList.OrderByDescending(x => x.ItemBean.PriceBean.BuyPrice).ToList();

		DrawSection(playerItemList, playerSideGrid, shortTradeCellPrefab);
		DrawSection(npcItemList, npcSideGrid, longTradeCellPrefab, npcItemParserBeanList);
	}

	protected override bool CheckIsOnTradeSuccess()
	{
		// The success check compares against the final price, so any discount is applied before
		// coins are checked.
		var playerCoin = Main.PlayerManager.Player.PlayerBean.Coin;
		var costOfCoin = this.GetSumFinalBuyPrice();

		return playerCoin >= costOfCoin;
	}

	protected override void OnTradeSuccess()
	{
		if (this.playerItemList.Count == 0)
		{
			base.OnTradeFail();
		}

		var costOfCoin = this.GetSumFinalBuyPrice();
		Main.PlayerManager.Player.PlayerBean.Coin -= costOfCoin;

		this.UpdatePlayerCoinLabel();

		Main.TradeManager.AddItemTrade(this.playerItemList);

		Main.SaveManager.Save(true);

		this.playerItemList.ForEach(item => { ToastDialog.ShowObtainItem(item); });
	}

	protected override void OnTradeFail()
	{
		base.OnTradeFail();

		this.notEnoughLabel.enabled = true;
	}

	/// <summary>
	/// Clearing the warning here means it shows only until the player next changes the basket.
	/// </summary>
	protected override void OnChange()
	{
		this.notEnoughLabel.enabled = false;

		var discountBuff = Main.BuffManager.BuffBeanDict[BuffType.Discount];
		// With the Discount buff the label reads "base -> final", e.g. "500 -> 400"; without it,
		// only the final price is shown.
		var basePriceText = !discountBuff.IsHave ? string.Empty : GetSumBuyPrice().ToCurrency() + " -> ";

		var finalPriceText = this.GetSumFinalBuyPrice().ToCurrency();
		this.priceLabel.text = basePriceText + finalPriceText;
	}

	private int GetSumBuyPrice()
	{
		var calculator = new BuyItemPriceCalculator();
		return calculator.CalculateBuyPrice(this.playerItemList);
	}

	private int GetSumFinalBuyPrice()
	{
		var calculator = new BuyItemPriceCalculator();
		return calculator.CalculateFinalBuyPrice(this.playerItemList);
	}
}
