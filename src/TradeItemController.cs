using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// Base for the trade panels: it draws the player and NPC item grids, moves one unit at a time
/// between the two lists when a cell is clicked, and handles the trade and back buttons. Init must
/// run first: it copies the package's lists, draws the grids, wires the buttons and opens the
/// panel. A subclass decides whether a trade may go through, what success does and how price labels
/// react to changes. Closing fades and shrinks the panel, then tears it down.
/// </summary>
public abstract class TradeItemController : MonoBehaviour
{
	[SerializeField] protected UIGrid playerSideGrid;
	[SerializeField] protected UIGrid npcSideGrid;
	[SerializeField] protected TradeItemCell shortTradeCellPrefab;
	[SerializeField] protected TradeItemCell longTradeCellPrefab;

	[SerializeField] GameObject panel;
	[SerializeField] UIButton tradeButton;
	[SerializeField] UIButton backButton;
	[SerializeField] UILabel playerCoinLabel;
	[SerializeField] UILabel titleShopLabel;
	[SerializeField] AnimationCurve closeAnimationCurve;
	[SerializeField] AudioClip WrongSound;

	/// <summary>
	/// Both lists are copies of the package's lists, but they share the ItemTradeBean objects, so
	/// amount changes from clicks are seen through the package too.
	/// </summary>
	protected List<ItemTradeBean> playerItemList;
	protected List<ItemTradeBean> npcItemList;
	protected List<NpcItemBuyBehaviourParserBean> npcItemParserBeanList;

	protected NpcBean npcBean;
	protected NpcController npcController;

	/// <summary>
	/// Wires the buttons with EventDelegate.Add each time it runs, so calling Init twice on the
	/// same object adds the handlers twice.
	/// </summary>
	public virtual void Init(TradePackageBean tradePackage)
	{
		this.UpdatePlayerCoinLabel();

		npcController = tradePackage.npcGameObject.GetComponent<NpcController>();
		npcBean = tradePackage.npc;
		playerItemList = tradePackage.playerItemList.ToList();
		npcItemList = tradePackage.npcItemList.ToList();
		npcItemParserBeanList = tradePackage.npcItemParserBeanList;

		// Drawn before the panel is shown, so it opens with every cell already built.
		DrawAllSection();
		EventDelegate.Add(this.tradeButton.onClick, OnTradeButtonClick);
		EventDelegate.Add(this.backButton.onClick, CloseDialogue);

		if (tradePackage.title.IsNotNullOrEmpty())
		{
			titleShopLabel.text = tradePackage.title;
		}

		this.OpenPanel();
	}

	public virtual void DrawAllSection()
	{
		MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(playerSideGrid.gameObject);
		MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(npcSideGrid.gameObject);

		DrawSection(playerItemList, playerSideGrid, shortTradeCellPrefab);
		DrawSection(npcItemList, npcSideGrid, longTradeCellPrefab, npcItemParserBeanList);
	}

	/// <summary>
	/// The parser list is passed on to each cell as is; the base DrawCell does not use it.
	/// </summary>
	protected void DrawSection(List<ItemTradeBean> itemList, UIGrid parent, TradeItemCell cellPrefab, List<NpcItemBuyBehaviourParserBean> itemParserBeanList = null)
	{
		itemList.ForEach(x => { this.DrawCell(x, parent, cellPrefab, itemParserBeanList); });

		parent.enabled = true;
	}

	/// <summary>
	/// Each new cell's onClick is overwritten with one closure holding that cell's trade entry.
	/// </summary>
	protected virtual void DrawCell(ItemTradeBean itemTrade, UIGrid parent, TradeItemCell cellPrefab, List<NpcItemBuyBehaviourParserBean> itemParserBeanList)
	{
		var cell = MonoSingleton<GameObjectUtil>.Instance.AddChild<TradeItemCell>(parent.gameObject, cellPrefab);
		cell.Draw(itemTrade);

		UIEventListener.Get(cell.gameObject).onClick = (go) => { CellClick(itemTrade); };
	}

	protected abstract bool CheckIsOnTradeSuccess();

	protected abstract void OnTradeSuccess();

	protected virtual void OnTradeFail()
	{
		Main.JallalixSoundManager.PlaySound(this.WrongSound);
	}

	protected virtual void OnChange()
	{
	}

	/// <summary>
	/// Moves one unit of the clicked item to the other side, matching by item ID. E.g. clicking an
	/// NPC entry of 3 apples with no apples on the player side adds a new player-side entry of 1
	/// and leaves 2 on the NPC side. The next click makes the new entry 2. When the clicked entry
	/// reaches 0, it is removed from its list.
	/// </summary>
	protected virtual void CellClick(ItemTradeBean itemTrade)
	{
        var isPlayerItem = itemTrade.IsPlayerItem;

        var removeItemTrade = !isPlayerItem ? npcItemList : playerItemList;
        var addItemTrede = !isPlayerItem ? playerItemList : npcItemList;

        var itemInAddList = addItemTrede.Find(x => x.ItemBean.ID == itemTrade.ItemBean.ID);
        if (itemInAddList.IsNotNull())
        {
            itemInAddList.Amount += 1;
        }
        else
        {
            // The new entry gets the opposite side's flag, so clicking it later moves it back.
            addItemTrede.Add(new ItemTradeBean(itemTrade.ItemBean, 1, !isPlayerItem));
        }

        if (--itemTrade.Amount <= 0)
        {
            removeItemTrade.Remove(itemTrade);
        }

        // Prices are updated before the redraw; the redraw destroys and rebuilds every cell, so no
        // old cell or closure is left behind.
        this.OnChange();
		this.DrawAllSection();
	}

	protected void UpdatePlayerCoinLabel()
	{
		this.playerCoinLabel.text = Main.PlayerManager.Player.PlayerBean.Coin.ToCurrency();
	}

	/// <summary>
	/// Pauses the ghost while trading and hooks CloseDialogue into scene unloading, so leaving the
	/// scene closes the panel.
	/// </summary>
	private void OpenPanel()
	{
		this.panel.SetActive(true);

		Main.GhostManager.ghostController.stop = true;
		Main.NavigationManager.OnBeforeSceneUnload += this.CloseDialogue;
	}

	void CloseDialogue()
	{
        // Runs only when the scale tween ends; it removes the scene-unload hook that OpenPanel
        // added and destroys this object.
        EventDelegate.Callback callback = () =>
        {
			Main.UIManager.SetActiveMainUIPanel(true);

            MonoInstance<CameraUtil>.Instance.MainCamera.GetComponent<CameraSequenceController>().CancelLook();
            Main.NavigationManager.OnBeforeSceneUnload -= this.CloseDialogue;
            Destroy(gameObject);
        };

		const float Delay = 0.3f;

		// After a 0.3 s delay, the panel fades to alpha 0 over 0.3 s while the whole window
		// shrinks to zero over 0.2 s.
		var tweenAlpha = TweenAlpha.Begin(this.panel, Delay, 0f, 0f);
        tweenAlpha.method = UITweener.Method.EaseIn;
        tweenAlpha.delay = Delay;

        var tweenCloseWindowPanel = TweenScale.Begin(gameObject, 0.2f, Vector3.zero);
        tweenCloseWindowPanel.delay = Delay;
        tweenCloseWindowPanel.AddOnFinished(callback);
        tweenCloseWindowPanel.animationCurve = this.closeAnimationCurve;

		// Ghost, clock and NPC state are restored right away, without waiting for the close
		// animation.
		Main.GhostManager.ghostController.stop = false;
		Main.ClockManager.IsTimeStop = false;
		
		npcController.OnFinished();
		npcController.IsTrading = false;
	}

	/// <summary>
	/// Success closes the panel; failure leaves it open so the player can change the basket. The
	/// game is saved in both cases.
	/// </summary>
	private void OnTradeButtonClick()
	{
		if (this.CheckIsOnTradeSuccess())
		{
			this.OnTradeSuccess();
			this.CloseDialogue();
		} else
		{
			this.OnTradeFail();
		}

		Main.SaveManager.Save(true);
	}
}
