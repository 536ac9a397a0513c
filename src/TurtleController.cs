/*
 * A netted turtle that is hidden on Start if it was already saved. A click made while the SaveSea
 * buff is held goes through the player's movement. Execute removes the net, raises every NPC's
 * friend points, and records the rescue. It gives key_item_seatrash_neng while quest_neng_1 is
 * active and saves unless a conversation is running. Finally it moves the turtle to
 * targetTransform and destroys the parent.
 */
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class TurtleController : InteractableObject, IPointerClickHandler
{
    private const string TURTLE_COLLECT_KEY = "turtleCollect";
    [SerializeField]
    private int numberTurtleCollect;
    [SerializeField]
    private int friendPointGet;
    [SerializeField]
    private GameObject net;
    [SerializeField]
    private Transform turtleTransform;
    [SerializeField]
    private Transform targetTransform;
    [SerializeField]
    private ParticleSystem clickParticle;
    private const string QUEST_NAME = "quest_neng_1";
    private const string QUEST_ITEM_NAME = "key_item_seatrash_neng";


    void Start()
    {
        var isCollect = Main.ConserveManager.GetTurtleCollect(numberTurtleCollect);
        gameObject.SetActive(!isCollect);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var isHasBuffCanSave = Main.BuffManager.BuffBeanDict[BuffType.SaveSea].IsHave;
        if (isHasBuffCanSave)
        {
            OnClick();
        }
    }

    public override void OnClick()
    {
        Main.PlayerManager.PlayerMovement.OnInteractableClickAndStop(this);
    }

    public override void Execute()
    {
        net.SetActive(false);
        clickParticle.Play();
        Main.NpcManager.NpcPod.NpcBeanList.ForEach(x =>
        {
            x.FriendPoint += friendPointGet;
        });

        // Recorded before the quest check and the save, so the rescue is stored even when no item
        // is given.
        Main.ConserveManager.SetTurtleCollect(numberTurtleCollect, true);
        var isQuestOn = Main.QuestManager.QuestPod.QuestBeanDict[QUEST_NAME].QuestState == QuestState.Active;
        if (isQuestOn)
        {
            var itemBean = Main.ItemManager.ItemPod.ItemBeanDict[QUEST_ITEM_NAME];
            itemBean.Amount += 1;

            var itemTradeBean = new ItemTradeBean(itemBean, 1, true);
            ToastDialog.ShowObtainItem(itemTradeBean);
        }


        if (!Main.DialogueSystemController.IsConversationActive)
        {
            Main.SaveManager.Save(false);
        }

        OnFinished();
        // The move takes 3 seconds, and OnFinished has already run, so the interaction ends before
        // the turtle arrives.
        turtleTransform.DOMove(targetTransform.position, 3f).OnComplete(() => 
        {
            DestroyParent();
        });
    }

    public void DestroyParent()
    {
        // Destroys the parent object rather than only this one.
        Destroy(transform.parent.gameObject);
    }
}
