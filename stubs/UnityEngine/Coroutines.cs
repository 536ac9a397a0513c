// Stand-in for UnityEngine's coroutine types (YieldInstruction, Coroutine, WaitFor*, AsyncOperation) and their scheduler, run on Engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of what a coroutine can yield; keepWaiting (not in Unity's API) lets other stand-ins plug in their own waits.</summary>
    public class YieldInstruction
    {
        public virtual bool keepWaiting => false;
    }

    /// <summary>
    /// Here it is a YieldInstruction whose keepWaiting defaults to false; Unity's
    /// CustomYieldInstruction is an IEnumerator rather than a YieldInstruction, and each subclass
    /// must define keepWaiting.
    /// </summary>
    public abstract class CustomYieldInstruction : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        public override bool keepWaiting => !done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// The scheduler treats this as an instruction that never waits, so the coroutine resumes in
    /// the next after-Update phase that runs, which can be the same frame; Unity resumes it after
    /// the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f)
                {
                    until = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup + 1e-5f < until)
                {
                    return true;
                }
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    /// <summary>
    /// Unity's isDone, progress and allowSceneActivation are absent; the operation finishes only
    /// when Complete is called.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private bool done;

        public event Action<AsyncOperation> completed;

        public override bool keepWaiting => !done;

        internal void Complete()
        {
            done = true;
            completed?.Invoke(this);
        }
    }

    /// <summary>Runs coroutines on Engine's frames.</summary>
    internal static class Scheduler
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            running.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine co in running)
            {
                if (!co.done && match(co))
                {
                    co.done = true;
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner) => Stop(co => co.owner == (object)owner);

        internal static void Clear()
        {
            foreach (Coroutine co in running)
            {
                co.done = true;
            }
            running.Clear();
        }

        /// <summary>The phase after Update: coroutines whose wait is over.</summary>
        internal static void RunFramePhase()
        {
            RunCoroutines(false);
        }

        internal static void RunEndOfFrame()
        {
            inEndOfFrame = true;
            RunCoroutines(true);
            inEndOfFrame = false;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (!co.done && Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
            running.RemoveAll(c => c.done);
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame && Time.frameCount >= co.waitFrame;
                case WaitForSeconds _:
                    return !endOfFrame && Time.time + 1e-5f >= co.waitUntil;
                case YieldInstruction yi:
                    return !endOfFrame && !yi.keepWaiting;
                default:
                    return !endOfFrame && Time.frameCount > co.waitFrame;
            }
        }

        private static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done)
                {
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        foreach (Coroutine waiter in running.ToArray())
                        {
                            if (!waiter.done && waiter.wait == co)
                            {
                                Advance(waiter);
                            }
                        }
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is YieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = y;
                co.waitFrame = Time.frameCount;
                switch (y)
                {
                    case WaitForEndOfFrame _:
                        co.waitFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                        return;
                    case WaitForSeconds w:
                        co.waitUntil = Time.time + w.seconds;
                        return;
                    case WaitForFixedUpdate _:
                        return;
                    case YieldInstruction yi:
                        if (yi.keepWaiting || yi.GetType() == typeof(YieldInstruction))
                        {
                            return;
                        }
                        continue;
                    default:
                        return;
                }
            }
        }
    }
}
