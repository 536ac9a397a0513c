/*
 * Runs one customer. Init draws a random shopping list, shows it in a speech bubble and enables
 * the collider. Each dropped item counts down a matching entry; if nothing matches, the visit ends
 * as wrong, and if the list empties, it ends as correct. Ending a visit disables the collider,
 * stores the outcome and advances the queue. When the queue later starts moving this NPC out,
 * OnOutStart uses the stored outcome to add score or show the wrong bubble.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GroceryNpcController : MiniGameNpcController
{
    private const string SPRITE_PATH_PREFIX = "minigame_shop_item";
    [SerializeField] private MiniGameNpcBubbleViewController bubbleTemplate;
    [SerializeField] private Transform locator;
    
    private bool isCorrect;

    private List<GroceryRequreItemBean> requireItemList;
    [SerializeField] private AudioClip audioCorrect;
    [SerializeField] private AudioClip audioWrong;
    [SerializeField] private AudioClip audioDropItem;
    private bool isShowingBubble = false;

    #region Unity core method
    private void Start()
    {
        // Takes a random model from the scene's pool and attaches it to this NPC.
        MonoInstance<GrocerySceneController>.Instance.modelCtrl.Add(gameObject);
    }
    #endregion

    #region Normal method
    public void Init()
    {
        isCorrect = false;
        // Random.Range with int bounds excludes the maximum, so the list has 1 or 2 entries, and
        // each entry's count below is likewise 1 or 2.
        int randNum = Random.Range(1, 3);
        GroceryItemType oldType = GroceryItemType.Beer;
        requireItemList = Enumerable.Range(0, randNum)
            .Select(i =>
            {
                // The second entry always differs from the first because oldType holds the
                // previous pick. ToList runs the selector in order, so oldType is set before it is
                // read.
                GroceryItemType itemType = (i == 0)
                    ? EnumUtil.GetRandom<GroceryItemType>()
                    : EnumUtil.GetRandomExcept(oldType);
                oldType = itemType;
                int value = Random.Range(1, 3);
                return new GroceryRequreItemBean(itemType, value);
            })
            .ToList();
        SetNpcActive(true);
        CreateBubbleTemplate();
        UpdateBubble();
    }

    public void CreateBubbleTemplate()
    {
        miniGameNpcBubbleViewController = MonoSingleton<GameObjectUtil>.Instance.AddChild<MiniGameNpcBubbleViewController>(MonoInstance<GrocerySceneController>.Instance.uiCtrl.barkPanel.gameObject, bubbleTemplate);
        PixelCrushers.DialogueSystem.NGUI.NGUIFollowTarget follow = miniGameNpcBubbleViewController.GetComponent<PixelCrushers.DialogueSystem.NGUI.NGUIFollowTarget>();
        follow.target = locator;
        follow.enabled = true;
        isShowingBubble = true;
    }

    public void DropItem(GroceryItemType item)
    {
        Main.JallalixSoundManager.PlaySound(audioDropItem);
        // Find returns null when no entry has this type, and that sends the NPC off as a wrong
        // order.
        GroceryRequreItemBean requireItem = requireItemList.Find((x) => x.GroceryItemType == item);
        if (requireItem.IsNotNull())
        {
            // For example, a need of 2 drops to 1 and the bubble shows x1. A second drop reaches
            // 0, removes the entry and, if none remain, dequeues the NPC as correct.
            if (--requireItem.Value == 0)
            {
                requireItemList.Remove(requireItem);
                if (requireItemList.IsNullOrEmpty())
                {
                    DequeueNpc(true);
                }
            }
            UpdateBubble();
        }
        else
        {
            DequeueNpc(false);
        }
    }

    public void SetNpcActive(bool isActive)
    {
        GetComponent<BoxCollider>().enabled = isActive;
    }

    public void UpdateBubble()
    {
        List<MiniGameNpcBubbleViewBean> beanList = requireItemList
            .Select((requireItem) =>
            {
                // The sprite name is the prefix plus the enum's integer value, so value 3 gives
                // minigame_shop_item3.
                string spritePath = SPRITE_PATH_PREFIX + ((int) requireItem.GroceryItemType).ToString();
                Sprite sprite = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(spritePath);
                return new MiniGameNpcBubbleViewBean(sprite, requireItem.Value);
            })
            .ToList();
        miniGameNpcBubbleViewController.Draw(beanList);
    }
    
    public void CloseBubble()
    {
        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.Close();
        }
    }

    public void OnOutStart()
    {
        if (isCorrect)
        {
            AddScore();
        }
        else
        {
            WrongBubble();
        }

        isShowingBubble = false;
    }

    private void WrongBubble()
    {
        // The wrong sound plays only if a bubble was created since the last move-out, because
        // OnOutStart clears this flag.
        if (isShowingBubble)
        {
            Main.JallalixSoundManager.PlaySound(audioWrong);
        }
        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.SetWrongBubble();
        }
    }
    
    private void AddScore()
    {
        Main.JallalixSoundManager.PlaySound(audioCorrect);
        MonoInstance<GrocerySceneController>.Instance.UpdateScore();
        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.Hide();
        }
    }

    private void DequeueNpc(bool isCorrect)
    {
        SetNpcActive(false);
        this.isCorrect = isCorrect;
        Move();
    }

    private void Move()
    {
        MonoInstance<GrocerySceneController>.Instance.npcQueueCtrl.Move();
    }
    #endregion
}
