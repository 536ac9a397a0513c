/*
 * Adds one result cell per reward item to a grid, and does this at most once until Clear destroys
 * the cells and allows drawing again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGameResultItemGrid : MonoBehaviour
{
    public GameObject cellPref;
    public UIGrid grid;

    /// <summary>
    /// Guards Draw so repeated calls do not add the same items twice; only Clear resets it.
    /// </summary>
    bool isDraw = false;

    public void Draw(List<ItemTradeBean> items)
    {
        if (!isDraw)
        {
            items.ForEach(x =>
            {
                // The prefab must carry a MiniGameResultItemCell component, because the result of
                // GetComponent is used directly.
                MiniGameResultItemCell item = MonoSingleton<GameObjectUtil>.Instance.AddChild(grid.gameObject, cellPref).GetComponent<MiniGameResultItemCell>();
                item.Init(x);
            });

            grid.enabled = true;
            isDraw = true;
        }
    }

    public void Clear()
    {
        MonoSingleton<GameObjectUtil>.Instance.DestroyAllChildren(grid.gameObject);
        isDraw = false;
    }
}
