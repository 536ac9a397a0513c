/*
 * A clickable cockroach that, depending on its stored collect state, is hidden on Start, left to
 * random activation, or forced to appear. A click only counts while the CloseBugParticle buff is
 * held, and it is then handed to the player's movement. Execute sprays, raises every NPC's friend
 * points, grants a quest item while quest_neng_1 is active, records the collection, saves when no
 * conversation is running, and hides the cockroach.
 */
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class CockRoachController : InteractableObject, IPointerClickHandler
{
    private const string COCKROACH_COLLECT_KEY = "cockRoachCollect";
    [SerializeField]
    private int numberCockRoachCollect;
    [SerializeField]
    private int friendPointGet;
    [SerializeField]
    private ParticleSystem sprayParticle;
    [SerializeField]
    private RandomActiveNengItem randomActive;
    private ConserveType conserveType;
    private const string QUEST_NAME = "quest_neng_1";
    private const string QUEST_ITEM_NAME = "key_item_peter_neng";

    private void Start()
    {
        conserveType = Main.ConserveManager.GetCockRoachCollect(numberCockRoachCollect);
        // Any ConserveType not listed here leaves randomActive as it is.
        switch (conserveType)
        {
            case ConserveType.Collected:
                gameObject.SetActive(false);
                break;
            case ConserveType.NotCollect:
                randomActive.enabled = true;
                break;
            case ConserveType.Spawn:
                // Spawn forces a 100 percent chance before enabling, while NotCollect keeps the
                // configured percent.
                randomActive.percent = 100f;
                randomActive.enabled = true;
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var isHasBuffCloseBugParticle = Main.BuffManager.BuffBeanDict[BuffType.CloseBugParticle].IsHave;
        if (isHasBuffCloseBugParticle)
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
        sprayParticle.Play();
        Main.NpcManager.NpcPod.NpcBeanList.ForEach(x =>
        {
            x.FriendPoint += friendPointGet;
        });

        var isQuestOn = Main.QuestManager.QuestPod.QuestBeanDict[QUEST_NAME].QuestState == QuestState.Active;
        if (isQuestOn)
        {
            var itemBean = Main.ItemManager.ItemPod.ItemBeanDict[QUEST_ITEM_NAME];
            itemBean.Amount += 1;

            var itemTradeBean = new ItemTradeBean(itemBean, 1, true);
            ToastDialog.ShowObtainItem(itemTradeBean);
        }

        // This is recorded before the save below, so the saved state already marks this cockroach
        // as collected.
        Main.ConserveManager.SetCockRoachCollect(numberCockRoachCollect, ConserveType.Collected);

        // While a dialogue conversation is active, no save happens here, and the collected flag
        // stays unsaved for now.
        if (!Main.DialogueSystemController.IsConversationActive)
        {
            Main.SaveManager.Save(false);
        }

        OnFinished();
        // Deactivated only after OnFinished, so the cockroach disappears once the interaction has
        // been reported as done.
        gameObject.SetActive(false);
    }
}
