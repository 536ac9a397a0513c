/*
 * Points a floating arrow from the player toward the closest active item-quest controller while
 * the player has the find-near-item buff. After setup finishes, a search runs once fading ends,
 * and again 0.25 seconds after fading ends on each scene change. Before a scene unloads, the
 * running loop is disposed, the controller list is emptied and the arrow is hidden. FindNearest
 * picks the closest controller and starts a per-frame micro-coroutine that moves and turns the
 * arrow until the target is gone or the buff is lost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UniRx;
using UnityEngine;

public class GT200Manager : MonoBehaviour
{
    [SerializeField]
    private Transform lookerTransform;
    [SerializeField]
    private List<ItemQuestController> itemQuestControllerList = new List<ItemQuestController>();

    private readonly Vector3 lookerPositionOffset = Vector3.up * 3f;
    /// <summary>
    /// Parking spot far from play; the arrow is moved here on every show or hide, before the loop
    /// places it above the player.
    /// </summary>
    private readonly Vector3 lookerDisactivePosition = Vector3.one * 999f;
    public List<ItemQuestController> ItemQuestControllerList => itemQuestControllerList;

    /// <summary>
    /// Looked up on every access, so losing the buff ends the arrow loop at its next frame check.
    /// </summary>
    private bool IsHaveBuff => Main.BuffManager.BuffBeanDict[BuffType.FindNearItem].IsHave;

    IDisposable lookAtDispose;

    private void Awake()
    {
        SetActiveLookerToFalse();
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            Main.NavigationManager.WaitIsFadingFinishObservable().Subscribe(__ => this.CheckHaveGT200ToFindNearest());

            Main.NavigationManager.OnBeforeSceneUnload += () =>
            {
                if (lookAtDispose.IsNotNull())
                {
                    lookAtDispose.Dispose();
                }
                // Emptying the list stops later searches from considering controllers of the
                // outgoing scene.
                itemQuestControllerList.Clear();
                this.SetActiveLookerToFalse();
            };
            Main.NavigationManager.OnActiveSceneChanged += (oldScene, newScene) => Main.NavigationManager.WaitIsFadingFinishObservable()
            .ContinueWith(unit => Observable.Timer(TimeSpan.FromSeconds(0.25f)))
            .Subscribe(x => this.CheckHaveGT200ToFindNearest());
        });
    }

    public void CheckHaveGT200ToFindNearest()
    {
        // Goes through Main.GT200Manager rather than this instance.
        if (this.IsHaveBuff) Main.GT200Manager.FindNearest();
    }

    void FindNearest()
    {
        // Drops destroyed controllers, through Unity's null check, and inactive ones.
        var itemQuestControllerNotNullList =
            itemQuestControllerList.FindAll(itemQuestController => itemQuestController && itemQuestController.gameObject.activeSelf);
        ItemQuestController nearestItemQuetController = null;

        if (itemQuestControllerNotNullList.Count > 0)
        {
            var playerPosition = Main.CharacterManager.PlayerMovement ? Main.CharacterManager.PlayerMovement.transform.position : Vector3.zero;
            nearestItemQuetController = itemQuestControllerNotNullList
                .Select(itemQuestCtrl =>
                {
                    var distance = Vector3.Distance(itemQuestCtrl.transform.position, playerPosition);
                    return new { itemQuestCtrl = itemQuestCtrl, distance = distance };
                })
                .Aggregate((nearest, current) =>
                {
                    var result = nearest == null || current.distance < nearest.distance;
                    return result ? current : nearest;
                }).itemQuestCtrl;
        }
        // With no candidates the coroutine still starts with null, which hides the arrow and ends
        // at once.
        System.Func<IEnumerator> coroutine = () => LookAtNearest(nearestItemQuetController);

        // Every call stops the loop before it and starts a new one, so only one loop moves the
        // arrow.
        if (lookAtDispose.IsNotNull())
        {
            lookAtDispose.Dispose();
        }
        // AddTo(this) also disposes the loop when this object is destroyed.
        lookAtDispose = Observable.FromMicroCoroutine(coroutine).Subscribe().AddTo(this);
    }

    IEnumerator LookAtNearest(ItemQuestController nearestItemQuetController)
    {
        var isActiveLooker = this.IsActiveLooker(nearestItemQuetController);
        this.SetActiveLooker(isActiveLooker);

        while (this.IsActiveLooker(nearestItemQuetController))
        {
            lookerTransform.position = Main.PlayerManager.PlayerMovement.transform.position + lookerPositionOffset;
            lookerTransform.LookAt(nearestItemQuetController.transform);
            var eulerAngleY = lookerTransform.eulerAngles.y;
            // Keeps only the yaw, so the arrow stays level however high or low the target sits.
            lookerTransform.rotation = Quaternion.Euler(0, eulerAngleY, 0);
            yield return null;
        }
        this.SetActiveLookerToFalse();
    }

    void SetActiveLooker (bool isActive)
    {
        lookerTransform.position = lookerDisactivePosition;
        lookerTransform.gameObject.SetActive(isActive);
    }

    void SetActiveLookerToFalse()
    {
        this.SetActiveLooker(false);
    }

    bool IsActiveLooker (ItemQuestController nearestItemQuetController)
    {
        var result = nearestItemQuetController != null;
        return result && IsHaveBuff;
    }
}
