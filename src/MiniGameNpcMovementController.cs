/*
 * Moves an NPC through a queue of paused tweens, one per waypoint. Init builds the move-in tweens
 * followed by the move-out tweens, and each Next call plays the next one and waits until it
 * finishes. Callbacks fire when the last move-in step ends, when the first move-out step starts
 * and when the last move-out step ends. Init must run before Next.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MiniGameNpcMovementController : MonoBehaviour
{
    /// <summary>
    /// Filled by Init; Next dequeues one tween per call, so calling Next after every waypoint has
    /// been played throws.
    /// </summary>
    Queue<Tweener> moveTweenerQueue;

    public void Init(
        IEnumerable<Vector3> moveInPaths,
        IEnumerable<Vector3> moveOutPaths,
        float durationPerMove = 1.0f,
        Action<MiniGameNpcMovementController> onMoveInComplete = null,
        Action<MiniGameNpcMovementController> onMoveOutStart = null,
        Action<MiniGameNpcMovementController> onMoveOutComplete = null)
    {
        // The move-in leg gets no start callback; only the move-out leg reports its first step
        // starting.
        var moveInTweenerWays = GetTweenerWays(moveInPaths, durationPerMove, onMoveInComplete);
        var moveOutTweenerWays = GetTweenerWays(moveOutPaths, durationPerMove, onMoveOutComplete, onMoveOutStart);
        // Building the queue enumerates the lazy Select, so every tween is created here, already
        // paused, before any of them plays.
        var tweenerWaysList = moveInTweenerWays.Concat(moveOutTweenerWays);
        moveTweenerQueue = new Queue<Tweener>(tweenerWaysList);
    }

    IEnumerable<Tweener> GetTweenerWays(IEnumerable<Vector3> movePaths, float durationPerMove, Action<MiniGameNpcMovementController> onAllMoveComplete = null, Action<MiniGameNpcMovementController> onAllMoveStart = null)
    {
        Action<int> checkIsFirstIndexToCallStart = i =>
        {
            var isFirst = (i == 0);
            if (isFirst && onAllMoveStart.IsNotNull())
            {
                onAllMoveStart(this);
            }
        };

        // Counted once up front; for a three-point path the last index is 2, so only the third
        // tween's completion calls the complete callback. An empty path yields no tweens and calls
        // neither callback.
        var lastIndexOfMovePath = movePaths.Count() - 1;
        Action<int> checkIsLastIndexToCallComplete = i =>
        {
            var isLast = (i == lastIndexOfMovePath);
            if (isLast && onAllMoveComplete.IsNotNull())
            {
                onAllMoveComplete(this);
            }
        };

        // Each tween is created paused so it waits in the queue; when it starts it also turns the
        // NPC to face its target over 0.1 seconds.
        return movePaths
            .Select((pos, i) =>
            {
                return transform
                    .DOMove(pos, durationPerMove)
                    .Pause()
                    .OnStart(() =>
                    {
                        checkIsFirstIndexToCallStart(i);
                        transform.DOLookAt(pos, 0.1f);
                    })
                    .OnComplete(() =>
                    {
                        checkIsLastIndexToCallComplete(i);
                    });
            });
    }

    public IEnumerator Next()
    {
        // Yielding WaitForCompletion makes this coroutine end only when that one tween finishes,
        // which is what the queue controller waits on for each step.
        yield return moveTweenerQueue.Dequeue().Play().WaitForCompletion();
    }
}
