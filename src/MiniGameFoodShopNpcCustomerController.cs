/*
 * Controls one food-game customer. On arrival, Init turns the customer forward, picks a random
 * required food and spawns an order bubble that shows the food's sprite under the scene's bark
 * panel and follows bubbleLocator. CheckSendFood compares a served food to requireFoodType and
 * calls CorrectBubble or WrongBubble, each of which plays a sound and marks the bubble. OnOutStart
 * turns the customer sideways as its group leaves, and ChangeModel swaps the model through the
 * scene's model controller.
 */
using System.Collections.Generic;
using DG.Tweening;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;

public class MiniGameFoodShopNpcCustomerController : MiniGameNpcController
{
    [SerializeField]
    MiniGameNpcBubbleViewController bubbleTemplate;
    [SerializeField]
    Transform bubbleLocator;
    [SerializeField]
    AudioClip audioCorrect;
    [SerializeField]
    AudioClip audioWrong;

    public MiniGameFoodType requireFoodType { get; private set; }

    void Start()
    {
        // Registers with the model controller in Start, so a model is in place before the customer
        // first arrives.
        MonoInstance<MiniGameFoodSceneController>.Instance.modelController.Add(gameObject);
    }

    public void ChangeModel()
    {
        // The model is taken to be the first child with an Animator, so the model object must
        // carry one.
        GameObject modelObj = gameObject.GetComponentInChildren<Animator>().gameObject;
        MonoInstance<MiniGameFoodSceneController>.Instance.modelController.Clear(modelObj);
        MonoInstance<MiniGameFoodSceneController>.Instance.modelController.Add(gameObject);
    }

    public void Init()
    {
        transform.DORotate(Vector3.zero, 0.5f);

        // The pick covers the whole enum, so any food type can come up and the pod dictionary
        // needs an entry for each.
        requireFoodType = EnumUtil.GetRandom<MiniGameFoodType>();

        MiniGameFoodTypeMapBean bean = MonoInstance<MiniGameFoodSceneController>.Instance.foodTypeMapBeanPod.foodTypeMapBeanDict[requireFoodType];
        CreateBubbleTemplate(new MiniGameNpcBubbleViewBean(bean.sprite, 0));
    }

    public void CreateBubbleTemplate(MiniGameNpcBubbleViewBean miniGameNpcBubbleViewBean)
    {
        // Each Init spawns a fresh bubble and stores it in the inherited field, replacing the
        // reference to any earlier bubble.
        miniGameNpcBubbleViewController = MonoSingleton<GameObjectUtil>.Instance.AddChild<MiniGameNpcBubbleViewController>(
            MonoInstance<MiniGameFoodSceneController>.Instance.view.barkPanel.gameObject, bubbleTemplate);

        miniGameNpcBubbleViewController.Draw(new List<MiniGameNpcBubbleViewBean> { miniGameNpcBubbleViewBean });
        var followTarget = miniGameNpcBubbleViewController.GetComponent<NGUIFollowTarget>();
        followTarget.target = bubbleLocator;
        followTarget.enabled = true;
    }

    public void CloseBubble()
    {
        // These guards let bubble calls run safely before Init has ever created a bubble.
        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.Close();
        }
    }

    public void SetActiveBubble(bool active)
    {
        if(miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.SetActiveBubble(active);
        }
    }

    public void CorrectBubble()
    {
        Main.JallalixSoundManager.PlaySound(audioCorrect);

        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.SetCorrectBubble();
        }
        
    }

    public void WrongBubble()
    {
        Main.JallalixSoundManager.PlaySound(audioWrong);

        if (miniGameNpcBubbleViewController)
        {
            miniGameNpcBubbleViewController.SetWrongBubble();
        }
    }

    public void OnOutStart()
    {
        // A quarter turn about the up axis, which Init undoes by rotating back to zero on the next
        // arrival.
        transform.DORotate(Vector3.up * 90f, 0.5f);
    }

}
