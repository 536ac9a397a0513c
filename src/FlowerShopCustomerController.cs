/*
 * A flower shop customer asks for one random color other than white and judges the color dropped
 * on it. Init picks the color, fetches its map bean from the scene's color combination controller,
 * turns on the click collider and draws a bubble with the bean's sprite. DropItem reports the
 * result to the scene score. It then turns the collider off and asks the scene's NPC queue to
 * advance: at once for a correct color, or half a second later for a wrong one. The isCorrect and
 * isBubble flags decide whether OnOutStart shows the wrong bubble when the customer begins to
 * leave.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlowerShopCustomerController : MiniGameNpcController
{
    private MiniGameFlowerColorMapBean flowerColorBean;
    [SerializeField]
    private MiniGameNpcBubbleViewController bubbleTemplate;
    [SerializeField]
    private Transform locator;
    private bool isCorrect;
    [SerializeField]
    private AudioClip audioCorrect;
    [SerializeField]
    private AudioClip audioWrong;
    private bool isBubble = false;
    private MiniGameFlowerColorType requireFlowerColorType;

    public void Init()
    {
        isCorrect = false;
        // White is excluded, so a customer never asks for it.
        requireFlowerColorType = EnumUtil.GetRandomExcept(MiniGameFlowerColorType.White);
        // UpdateBubble reads this bean's sprite, so it must be set before UpdateBubble runs.
        flowerColorBean = MonoInstance<MiniGameFlowerShopSceneController>
            .Instance.colorCombinationController.GetColorMapBean(requireFlowerColorType, MiniGameFlowerColorType.White);
        SetNpcActive(true);
        CreateBubbleTemplate();
        UpdateBubble();
    }

    public void CreateBubbleTemplate()
    {
        // The bubble is parented under the scene's bark panel, not under this NPC, so the follow
        // component set up below keeps it over the locator.
        miniGameNpcBubbleViewController = MonoSingleton<GameObjectUtil>.Instance
            .AddChild<MiniGameNpcBubbleViewController>(MonoInstance<MiniGameFlowerShopSceneController>.Instance.barkPanel.gameObject, bubbleTemplate);
        PixelCrushers.DialogueSystem.NGUI.NGUIFollowTarget bubbleFollow = miniGameNpcBubbleViewController.GetComponent<PixelCrushers.DialogueSystem.NGUI.NGUIFollowTarget>();
        bubbleFollow.target = locator;
        bubbleFollow.enabled = true;
        // Marks an open bubble so that OnOutStart can still flag a customer who leaves without a
        // correct answer.
        isBubble = true;
    }

    public void DropItem(MiniGameFlowerColorType colorGet)
    {
        if (colorGet == requireFlowerColorType)
        {
            MonoInstance<MiniGameFlowerShopSceneController>.Instance.UpdateScore(true);
            DequeueNpc(true);
        }
        else
        {
            MonoInstance<MiniGameFlowerShopSceneController>.Instance.UpdateScore(false);
            DequeueNpc(false);
        }
    }

    public void SetNpcActive(bool isActive)
    {
        // With the collider off, raycasts no longer hit this customer until the next Init turns it
        // back on.
        GetComponent<BoxCollider>().enabled = isActive;
    }

    public void UpdateBubble()
    {
        var bubbleList = new List<MiniGameNpcBubbleViewBean>()
        {
            new MiniGameNpcBubbleViewBean(flowerColorBean.sprite, 1),
        };
        miniGameNpcBubbleViewController.Draw(bubbleList);
    }

    public void CloseBubble()
    {
        // This Unity object check also skips a bubble that has already been destroyed.
        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.Close();
        }
    }
    public void OnOutStart()
    {
        if (!isCorrect && isBubble)
        {
            WrongBubble();
        }
    }

    private void WrongBubble()
    {
        Main.JallalixSoundManager.PlaySound(audioWrong);
        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.SetWrongBubble();
        }
    }

    private void DequeueNpc(bool isCorrect)
    {
        SetNpcActive(false);
        // OnOutStart reads this stored result when the customer later starts moving out.
        this.isCorrect = isCorrect;
        // Clearing the flag stops OnOutStart from repeating the wrong bubble already shown here.
        isBubble = false;
        if (!isCorrect)
        {
            WrongBubble();
            // The half-second wait leaves the wrong bubble and its sound visible before the queue
            // moves on.
            MonoInstance<CoroutineUtil>.Instance.Wait(.5f, x =>
            {
                Move();
            });
        }
        else
        {
            Main.JallalixSoundManager.PlaySound(audioCorrect);
            Move();
        }
    }

    private void Move()
    {
        MonoInstance<MiniGameFlowerShopSceneController>.Instance.npcQueueController.Move();
    }
}
