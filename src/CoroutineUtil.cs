/*
 * Factory methods that each add a new Routine component to the CoroutineUtil instance's
 * GameObject, start it, and return it so the caller can Stop it. Several Routines may run side by
 * side on that object. Finite routines destroy themselves when they are done, and endless ones
 * last until Stop is called.
 */
using UnityEngine;

public class CoroutineUtil : MonoInstance<CoroutineUtil>
{
    public Routine While(Routine.RoutineCallback callback)
    {
        var routine = gameObject.AddComponent<Routine>();
        // A round of 0 means the callback repeats with no end until Stop is called.
        routine.While(0, callback);
        return routine;
    }

    public Routine While(int round, Routine.RoutineCallback callback)
    {
        var routine = gameObject.AddComponent<Routine>();
        routine.While(round, callback);
        return routine;
    }

    public Routine Wait(float time, Routine.RoutineCallback callback)
    {
        var routine = gameObject.AddComponent<Routine>();
        routine.Wait(time, callback);
        return routine;
    }

    public Routine Wait(YieldInstruction wait, Routine.RoutineCallback callback)
    {
        var routine = gameObject.AddComponent<Routine>();
        routine.Wait(wait, callback);
        return routine;
    }

    public Routine Schedule(float timePerFrame, Routine.RoutineCallback callback)
    {
        // The shorter Schedule overloads default round to 0, which is endless, and delay to 0.
        return Schedule(timePerFrame, 0, 0, callback);
    }

    public Routine Schedule(float timePerFrame, int round, Routine.RoutineCallback callback)
    {
        return Schedule(timePerFrame, round, 0, callback);
    }

    /// <summary>
    /// Overload choice depends on the argument type, so Schedule(0.1f, 3, cb) sets round while
    /// Schedule(0.1f, 3f, cb) sets delay.
    /// </summary>
    public Routine Schedule(float timePerFrame, float delay, Routine.RoutineCallback callback)
    {
        return Schedule(timePerFrame, 0, delay, callback);
    }

    public Routine Schedule(float timePerFrame, int round, float delay, Routine.RoutineCallback callback)
    {
        var routine = gameObject.AddComponent<Routine>();
        routine.Schedule(delay, timePerFrame, round, callback);
        return routine;
    }
}
