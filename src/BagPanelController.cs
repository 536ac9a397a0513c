using UnityEngine;

/// <summary>
/// The bag: a cell for every item the player owns, outfits excepted (the wardrobe shows those).
/// GeneralRootController opens it, pausing the game, and its close button closes it the same way.
/// </summary>
public class BagPanelController : MonoBehaviour
{
    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private BagItemCell cellPrefab;

    [SerializeField]
    private UIButton closeButton;

    private void Start()
    {
        EventDelegate.Add(closeButton.onClick, () =>
        {
            Main.UIManager.generalRoot.SetBagPanel(false);
        });
    }

    /// <summary>
    /// Redraws every cell, so amounts changed since the last opening show.
    /// </summary>
    public void Init()
    {
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);

        var ownedItemList = Main.ItemManager.ItemPod.ItemBeanList.FindAll(x => x.IsHave && x.ItemType != ItemType.Equipment);
        ownedItemList.ForEach(x =>
        {
            var cell = MonoSingleton<GameObjectUtil>.Instance.AddChild(grid.gameObject, cellPrefab);
            cell.Init(x);
        });

        grid.Reposition();
    }
}
