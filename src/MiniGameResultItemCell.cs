/*
 * Fills one reward cell with the item's amount written as "x" followed by the number, its
 * localized name, and its icon sprite looked up by the item's path.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class MiniGameResultItemCell : MonoBehaviour
{
    public UI2DSprite icon;
    public UILabel nameLabel;
    public UILabel counterLabel;

    public void Init(ItemTradeBean item)
    {
        counterLabel.text = "x" + item.Amount;
        nameLabel.text = DialogueManager.GetLocalizedText(item.ItemBean.Name);
        icon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(item.ItemBean.Path);
        // Resizes the icon to the new sprite's pixels and refreshes its bounds after the swap.
        icon.MakePixelPerfect();
        icon.CalculateBounds();
    }
}
