/*
 * Plays the trainer's move sequence. The list is copied into a queue and the warm-up animation
 * starts. A coroutine then waits delay seconds and plays one animation per move with
 * delayPerAction between moves. onAllComplete runs after the final wait; with the defaults, 3
 * moves finish about 4 seconds after the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrainerController : MonoBehaviour
{
    [SerializeField]
    private FitnessCharactorView view;

    public float delay = 1f;
    public float delayPerAction = 1f;

    public void TrainerAction(List<TrainerType> trainerTypeList, System.Action onAllComplete)
    {
        // The Queue constructor copies the list, so dequeuing here leaves the caller's list
        // untouched.
        Queue<TrainerType> trainerTypeQueue = new Queue<TrainerType>(trainerTypeList);
        view.PlayAnimationWarmUp();
        StartCoroutine(PlayList(trainerTypeQueue, onAllComplete));
    }

    IEnumerator PlayList(Queue<TrainerType> trainerTypeQueue, System.Action onAllComplete)
    {
        yield return new WaitForSeconds(delay);
        while (trainerTypeQueue.Count > 0)
        {
            TrainerType trainerType = trainerTypeQueue.Dequeue();
            view.PlayAnimation(trainerType);
            yield return new WaitForSeconds(delayPerAction);
        }
        // An empty list still reaches this call, after only the initial delay.
        onAllComplete();
    }
}
