/*
 * Fills one trade-grid cell through the BagItemCell on the same object, showing the item, an "x"
 * amount and an optional lock.
 */
using UnityEngine;

[RequireComponent(typeof(BagItemCell))]
public class TradeItemCell : MonoBehaviour
{
	BagItemCell bagCell;

	public void Draw(ItemTradeBean item, bool isEquipment = false, BuyShopItemUnlockConditionParserBean unlockCondition = null)
	{
		this.bagCell = this.GetComponent<BagItemCell>();
		this.bagCell.Init(item.ItemBean);

		// Amounts are shown with the shared ToCurrency formatting, e.g. "x1,200".
		this.bagCell.counterLabel.text = "x" + item.Amount.ToCurrency();

		if (isEquipment)
		{
			this.bagCell.LockItem(unlockCondition);
		}
	}
}
