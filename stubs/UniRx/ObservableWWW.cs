// Stand-in for UniRx.ObservableWWW: a web request through the engine's WWW, waited for on the engine's frames.
using System;
using System.Collections;
using UnityEngine;

namespace UniRx
{
    public static class ObservableWWW
    {
        /// <summary>
        /// Each subscription sends the request; sends the finished WWW and completes, or fails with its error.
        /// </summary>
        public static IObservable<WWW> GetWWW(string url)
        {
            return Observable.Run<WWW>(observer => Fetch(url, observer));
        }

        private static IEnumerator Fetch(string url, IObserver<WWW> observer)
        {
            var www = new WWW(url);
            while (!www.isDone)
            {
                yield return null;
            }
            if (!string.IsNullOrEmpty(www.error))
            {
                observer.OnError(new Exception(www.error));
                yield break;
            }
            observer.OnNext(www);
            observer.OnCompleted();
        }
    }
}
