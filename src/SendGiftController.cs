/*
 * Runs the gift-giving screen: items moved to the NPC side are given away for friend points. The
 * points come from SendGiftFriendPointCalculator, using the NPC's liked and disliked items. They
 * are then added to the NPC, shown as an emotion and the items removed from the inventory.
 */
using UnityEngine;

public class SendGiftController : TradeItemController
{
	[SerializeField] UILabel noItemLabel;

	FriendPointBehaviour npcFriendPointBehaviour;

	/// <summary>
	/// Runs the base setup first, then caches the friend-point component that shows the NPC's
	/// reaction.
	/// </summary>
	public override void Init(TradePackageBean tradePackage)
	{
		base.Init(tradePackage);
		npcFriendPointBehaviour = tradePackage.npcGameObject.GetComponent<FriendPointBehaviour>();
	}

	/// <summary>
	/// A gift needs at least one item on the NPC side.
	/// </summary>
	protected override bool CheckIsOnTradeSuccess()
	{
		return this.npcItemList.Count > 0;
	}

	protected override void OnTradeSuccess()
	{
		var calculator = new SendGiftFriendPointCalculator();

		var favoriteItem = npcBean.FavoriteItems;
		var unlikeItem = npcBean.UnlikeItems;
		var gainFriendPoint = calculator.CalculateFriendPoint(this.npcItemList, favoriteItem, unlikeItem);

		npcBean.AddSendGiftFriendPoint(gainFriendPoint);
        this.npcFriendPointBehaviour.ShowFriendPointEmotion(gainFriendPoint);

        // Only the inventory is updated here; the save happens afterwards in the base class's
        // trade-button handler.
        Main.TradeManager.RemoveItemTrade(this.npcItemList);
	}

	protected override void OnTradeFail()
	{
		base.OnTradeFail();

		this.noItemLabel.enabled = true;
	}
}
