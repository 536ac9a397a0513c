/*
 * A pot that grows a tree once. On Start it shows the tree and disables clicking if it was already
 * collected. A click needs the GrowPlant buff and at least one key_item_tree_neng. Execute then
 * consumes one item, shows the tree, raises every NPC's friend points, records the pot, and saves
 * unless a conversation is active.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class PotController : InteractableObject, IPointerClickHandler
{
    [SerializeField]
    private int numberPotCollect;
    [SerializeField]
    private int friendPointGet;
    [SerializeField]
    private GameObject tree;
    [SerializeField]
    private Collider clickCollider;
    [SerializeField]
    private ParticleSystem clickParticle;
    private const string QUEST_NAME = "quest_neng_1";
    private const string QUEST_ITEM_NAME = "key_item_tree_neng";
    void Start()
    {
        var isCollect = Main.ConserveManager.GetPotCollect(numberPotCollect);
        tree.SetActive(isCollect);
        // With the collider off, the pot no longer receives clicks.
        clickCollider.enabled = !isCollect;
    }



    public void OnPointerClick(PointerEventData eventData)
    {
        var isBuffCanInteract = Main.BuffManager.BuffBeanDict[BuffType.GrowPlant].IsHave;
        var isCanInteractByItem = Main.ItemManager.ItemPod.ItemBeanDict[QUEST_ITEM_NAME].Amount >= 1;

        if (isBuffCanInteract)
        {
            if (isCanInteractByItem)
            {
                OnClick();
            }
        }
    }

    public override void OnClick()
    {
        Main.PlayerManager.PlayerMovement.OnInteractableClickAndStop(this);
    }

    public override void Execute()
    {
        clickParticle.Play();
        tree.SetActive(true);
        clickCollider.enabled = false;
        Main.NpcManager.NpcPod.NpcBeanList.ForEach(x =>
        {
            x.FriendPoint += friendPointGet;
        });

        var itemBean = Main.ItemManager.ItemPod.ItemBeanDict[QUEST_ITEM_NAME];
        // One item is used per pot, so with two items the player can grow two pots.
        itemBean.Amount -= 1;

        // Recorded before the save, so any save made here includes the grown tree.
        Main.ConserveManager.SetPotCollect(numberPotCollect, true);
        if (!Main.DialogueSystemController.IsConversationActive)
        {
            Main.SaveManager.Save(false);
        }

        OnFinished();
    }
}
