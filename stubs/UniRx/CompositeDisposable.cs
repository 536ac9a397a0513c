// Stand-in for UniRx.CompositeDisposable: hands on to System.Reactive's CompositeDisposable.
using System;

namespace UniRx
{
    /// <summary>
    /// A group of subscriptions; Clear disposes and forgets them, Dispose disposes them and every one added later.
    /// </summary>
    public class CompositeDisposable : IDisposable
    {
        private readonly System.Reactive.Disposables.CompositeDisposable inner = new System.Reactive.Disposables.CompositeDisposable();

        public void Add(IDisposable item)
        {
            inner.Add(item);
        }

        public void Clear()
        {
            inner.Clear();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }
}
