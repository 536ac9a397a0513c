using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// One item in the bag or a trade list: icon, name and the owned amount, with a lock for shop items
/// that friendship has not yet unlocked.
/// </summary>
public class BagItemCell : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite icon;

    [SerializeField]
    private UILabel nameLabel;

    public UILabel counterLabel;

    [SerializeField]
    private GameObject lockObject;

    [SerializeField]
    private UI2DSprite lockNpcIcon;

    [SerializeField]
    private UILabel lockFriendPointLabel;

    /// <summary>
    /// The counter shows the amount in the inventory; the cell starts unlocked.
    /// </summary>
    public void Init(ItemBean itemBean)
    {
        icon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(itemBean.Path);
        nameLabel.text = DialogueManager.GetLocalizedText(itemBean.Name);
        counterLabel.text = "x" + itemBean.Amount.ToCurrency();
        lockObject.SetActive(false);
    }

    /// <summary>
    /// A null condition means unlocked; otherwise the lock shows whose friendship is needed and how
    /// many friend points.
    /// </summary>
    public void LockItem(BuyShopItemUnlockConditionParserBean unlockCondition)
    {
        lockObject.SetActive(unlockCondition != null);
        if (unlockCondition == null)
        {
            return;
        }

        var npcBean = Main.NpcManager.NpcPod.NpcBeanList.Find(x => x.ID == unlockCondition.npcID);
        lockNpcIcon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName("portrait_" + npcBean.Name.ToLower());
        lockFriendPointLabel.text = unlockCondition.friendPoint.ToString();
    }
}
