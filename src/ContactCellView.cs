/*
 * Draws one contact row: a dim overlay for non-friends, a portrait, the localized name, the
 * current location and time range, and for friends a friend-point bar and a favorite item icon.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
public class ContactCellView : MonoBehaviour {

    [SerializeField]
    private FriendPointSliderController friendPointSlider;
    [SerializeField]
    private UI2DSprite npcIcon;
    [SerializeField]
    private UI2DSprite favIcon;
    [SerializeField]
    private UILabel locationLabel;
    [SerializeField]
    private UILabel timeLabel;
    [SerializeField]
    private UILabel npcNameLabel;
    [SerializeField]
    private GameObject dim;

    public void Init(NpcBean npc) {

        dim.SetActive(!npc.IsFriend);

        // The portrait sprite name is built from the lowercased NPC name, so Kit gives
        // portrait_kit.
        npcIcon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName("portrait_" + npc.Name.ToLower());

        string npcName = DialogueManager.GetLocalizedText(npc.Name);
        npcNameLabel.text = npcName;

        // The location and time labels are only written when the NPC has location conditions;
        // otherwise they keep whatever text they held before.
        if (npc.MapLocationConditionBeanList.IsNotNullOrEmpty()) {
            var mapLocationConditionBean = npc.CurrentMapLocationConditionBean;
            string labelText = DialogueManager.GetLocalizedText(mapLocationConditionBean.MapLocationBean.Location);
            locationLabel.text = labelText;
            timeLabel.text = mapLocationConditionBean.TimeRange;
        }

        // The icon is cleared first, so a non-friend, or a friend with no favorite items, shows no
        // icon.
        favIcon.sprite2D = null;
        if (npc.IsFriend) {
            friendPointSlider.Init(npc.FriendPoint);
            if (npc.FavoriteItems.IsNotNullOrEmpty()) {
                favIcon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(npc.FavoriteItems.First().Path);
            }
        }
    }
}
