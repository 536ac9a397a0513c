// Stand-in for UniRx.Observable: sources that run as coroutines on the engine's frames and game time,
// and the operators the game calls, handed on to System.Reactive where it does the work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Disposables;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class Observable
    {
        /// <summary>
        /// Runs the coroutine on the hidden runner, taking its first step after the frame's Update rather than at
        /// subscription (as UniRx's dispatcher does); sends one Unit and completes when it ends.
        /// </summary>
        public static IObservable<Unit> FromMicroCoroutine(Func<IEnumerator> coroutine)
        {
            return Run<Unit>(observer => UntilDone(AfterUpdate(coroutine), observer));
        }

        private static IEnumerator AfterUpdate(Func<IEnumerator> coroutine)
        {
            // Not ready when first asked (at subscription); ready at the runner's next pass after Update.
            int asked = 0;
            yield return new WaitUntil(() => asked++ > 0);
            yield return coroutine();
        }

        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return Run<Unit>(observer => UntilDone(coroutine(), observer));
        }

        public static IObservable<Unit> ToObservable(this IEnumerator coroutine)
        {
            return Run<Unit>(observer => UntilDone(coroutine, observer));
        }

        /// <summary>
        /// Sends 0 and completes after that much game time (scaled).
        /// </summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Run<long>(observer => TimerRoutine((float)dueTime.TotalSeconds, observer));
        }

        public static IObservable<long> TimerFrame(int dueTimeFrameCount)
        {
            return Run<long>(observer => FramesRoutine(dueTimeFrameCount, false, observer));
        }

        /// <summary>
        /// Sends 0, 1, 2... every that many frames, until disposed.
        /// </summary>
        public static IObservable<long> IntervalFrame(int intervalFrameCount)
        {
            return Run<long>(observer => FramesRoutine(intervalFrameCount, true, observer));
        }

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector)
        {
            return Wrap(Rx.Select(source, selector));
        }

        /// <summary>
        /// When the source completes, subscribes to what the selector makes of its last value.
        /// </summary>
        public static IObservable<TR> ContinueWith<T, TR>(this IObservable<T> source, Func<T, IObservable<TR>> selector)
        {
            return Wrap(Rx.SelectMany<T, TR>(Rx.TakeLast(source, 1), x => selector(x)));
        }

        public static IObservable<TR> ContinueWith<T, TR>(this IObservable<T> source, IObservable<TR> other)
        {
            return ContinueWith(source, _ => other);
        }

        public static IObservable<T> Retry<T>(this IObservable<T> source, int retryCount)
        {
            return Wrap(Rx.Retry(source, retryCount));
        }

        /// <summary>
        /// Fails with a TimeoutException when no value comes within that much game time of the subscription or the last value.
        /// </summary>
        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Wrap(Rx.Timeout(source, Timer(dueTime), _ => Timer(dueTime)));
        }

        /// <summary>
        /// Pairs the sources' values by position; sends a list of one value from each.
        /// </summary>
        public static IObservable<IList<T>> Zip<T>(this IEnumerable<IObservable<T>> sources)
        {
            return Wrap(Rx.Zip(sources));
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source)
        {
            return System.ObservableExtensions.Subscribe(source);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return System.ObservableExtensions.Subscribe(source, onNext, onError);
        }

        internal static IObservable<T> Wrap<T>(System.IObservable<T> source)
        {
            return new RxObservable<T>(source);
        }

        /// <summary>
        /// Each subscription starts the routine as a coroutine on the hidden runner; disposing stops it.
        /// </summary>
        internal static IObservable<T> Run<T>(Func<IObserver<T>, IEnumerator> routine)
        {
            return Wrap(Rx.Create<T>(observer =>
            {
                var runner = ObservableRunner.Instance;
                var stopped = false;
                var coroutine = runner.StartCoroutine(Guard(routine(observer), () => stopped));
                return Disposable.Create(() =>
                {
                    stopped = true;
                    if (runner != null && coroutine != null)
                    {
                        runner.StopCoroutine(coroutine);
                    }
                });
            }));
        }

        private static IEnumerator Guard(IEnumerator routine, Func<bool> stopped)
        {
            while (!stopped() && routine.MoveNext())
            {
                yield return routine.Current;
            }
        }

        private static IEnumerator UntilDone(IEnumerator coroutine, IObserver<Unit> observer)
        {
            while (coroutine.MoveNext())
            {
                yield return coroutine.Current;
            }
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }

        private static IEnumerator TimerRoutine(float seconds, IObserver<long> observer)
        {
            yield return new WaitForSeconds(seconds);
            observer.OnNext(0L);
            observer.OnCompleted();
        }

        private static IEnumerator FramesRoutine(int frames, bool repeat, IObserver<long> observer)
        {
            for (long i = 0; ; i++)
            {
                for (int f = 0; f < frames; f++)
                {
                    yield return null;
                }
                observer.OnNext(i);
                if (!repeat)
                {
                    observer.OnCompleted();
                    yield break;
                }
            }
        }
    }
}
