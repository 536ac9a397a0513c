/*
 * Carries everything TradeItemController.Init needs to open a trade panel; a null or empty title
 * keeps the label's own text.
 */
using System.Collections.Generic;
using UnityEngine;

public class TradePackageBean
{
	public GameObject npcGameObject;
	public NpcBean npc;
	public List<ItemTradeBean> playerItemList;
	public List<ItemTradeBean> npcItemList;
	public List<NpcItemBuyBehaviourParserBean> npcItemParserBeanList;
	public string title;
}
