/*
 * Runs one timing pattern per component: a single delayed call, a repeated call, or a repeated
 * call after a delay. Each callback receives the Routine, so it can call Stop. mCoroutine tracks
 * the running coroutine. Stop halts it and destroys the component, and finite runs call Stop on
 * their own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Routine : MonoBehaviour
{
    public delegate void RoutineCallback(Routine routine);

    public Coroutine mCoroutine;

    public void While(int round, RoutineCallback action)
    {
        mCoroutine = StartCoroutine(DoWhile(round, action));
    }
    

    public void Wait(float time, RoutineCallback action)
    {
        mCoroutine = StartCoroutine(DoWait(new WaitForSeconds(time), action));
    }

    public void Wait(YieldInstruction wait, RoutineCallback action)
    {
        mCoroutine = StartCoroutine(DoWait(wait, action));
    }

    public void Schedule(float delay, float timePerFrame, int round, RoutineCallback action)
    {
        mCoroutine = StartCoroutine(DoSchedule(delay, timePerFrame, round, action));
    }

    public void Stop()
    {
        StopCoroutine(mCoroutine);
        Destroy(this);
    }

    /// <summary>
    /// A timePerFrame of 0 waits zero seconds, so the loop calls the action about once per frame.
    /// </summary>
    IEnumerator DoWhile(int round, RoutineCallback action, float timePerFrame = 0)
    {
        var wait = new WaitForSeconds(timePerFrame);
        // For example, round 3 calls the action three times and then stops. A negative round calls
        // nothing and stops at once.
        if (round != 0)
        {
            while (round > 0)
            {
                action(this);
                yield return wait;
                round--;
            }

            Stop();
        }
        else
        {
            while (true)
            {
                action(this);
                yield return wait;
            }
        }
    }

    IEnumerator DoWait(YieldInstruction wait, RoutineCallback action)
    {
        yield return wait;
        action(this);
        Stop();
    }

    IEnumerator DoSchedule(float delay, float timePerFrame, int round, RoutineCallback action)
    {
        yield return new WaitForSeconds(delay);
        // mCoroutine is replaced by the inner loop so that Stop halts the repeating part rather
        // than the finished delay.
        mCoroutine = StartCoroutine(DoWhile(round, action, timePerFrame));
    }
}
