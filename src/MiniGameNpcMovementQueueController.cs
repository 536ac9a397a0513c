/*
 * Moves a group of NPCs along shared waypoint paths in lockstep. Each registered NPC gets the
 * move-in path, optionally joined partway, plus the move-out path, and every step plays the next
 * move on all of them at once. When all of those moves finish, a timer waits waitTimeSpan and then
 * starts the next step, looping until StopAll. NPCs leave the group when their move-out ends.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class MiniGameNpcMovementQueueController : MonoBehaviour
{
    public event Action<MiniGameNpcMovementController> OnMoveInComplete;
    public event Action<MiniGameNpcMovementController> OnMoveOutStart;
    public event Action<MiniGameNpcMovementController> OnMoveOutComplete;

    [SerializeField]
    DOTweenPath moveInPath;
    [SerializeField]
    DOTweenPath moveOutPath;
    [SerializeField]
    float durationPerMove;
    public float waitDurationPerPoint;

    TimeSpan waitTimeSpan;

    List<MiniGameNpcMovementController> miniGameNpcMovementControllerList;
    IDisposable nextDispose;
    IDisposable waitDispose;

    void Awake()
    {
        // Read once in Awake, so changing waitDurationPerPoint later has no effect on the wait.
        waitTimeSpan = TimeSpan.FromSeconds(waitDurationPerPoint);
        miniGameNpcMovementControllerList = new List<MiniGameNpcMovementController>();
        // Subscribed before any NPC is added, so the callback handed to each NPC includes removing
        // it from the group when its move-out completes.
        OnMoveOutComplete += delegate (MiniGameNpcMovementController movement)
        {
            miniGameNpcMovementControllerList.Remove(movement);
        };
    }

    public void AddMiniGameNpcMovement(MiniGameNpcMovementController miniGameNpcMovementController, int startAt = 0)
    {
        var moveInMovePath = moveInPath.wps.ToList();
        // startAt drops that many leading waypoints, so startAt 2 on a five-point path leaves
        // three move-in steps; a value above the point count throws.
        moveInMovePath.RemoveRange(0, startAt);
        // The events are passed as their current delegate values, so handlers subscribed after
        // this call are not seen by this NPC, and a null event means that callback is skipped.
        miniGameNpcMovementController.Init(moveInMovePath, moveOutPath.wps, durationPerMove, OnMoveInComplete, OnMoveOutStart, OnMoveOutComplete);
        miniGameNpcMovementControllerList.Add(miniGameNpcMovementController);
    }

    public void NextAll()
    {
        // A step that is still running makes this a no-op, so NextAll cannot start two overlapping
        // steps.
        if (nextDispose.IsNotNull())
        {
            return;
        }

        // A pending wait is cancelled so the next step starts now instead of when the timer fires.
        if (waitDispose.IsNotNull())
        {
            waitDispose.Dispose();
        }

        nextDispose = null;
        RxNextAll();
    }

    public void StopAll()
    {
        // The running step is dropped too, so its end starts no further wait; a later NextAll
        // starts again.
        if (nextDispose.IsNotNull())
        {
            nextDispose.Dispose();
            nextDispose = null;
        }
        if (waitDispose.IsNotNull())
        {
            waitDispose.Dispose();
        }
    }

    void RxNextAll()
    {
        var observableNextList = miniGameNpcMovementControllerList.Select(movement => movement.Next().ToObservable());
        // Zip emits once every NPC's move for this step has finished, then clears nextDispose so
        // NextAll can run again; AddTo ties the subscription to this object's lifetime.
        nextDispose = observableNextList.Zip().Subscribe(obj =>
        {
            nextDispose = null;
            RxWaitPerPoint();
        }).AddTo(this);
    }

    void RxWaitPerPoint()
    {
        // The timer loops back into RxNextAll, so the steps keep going until StopAll disposes the
        // running step or the pending wait.
        waitDispose = Observable
            .Timer(waitTimeSpan)
            .Subscribe(obj => RxNextAll())
            .AddTo(this);
    }
}
