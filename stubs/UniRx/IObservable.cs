// Stand-in for UniRx's own IObservable<T> (the old UniRx the game is built for), on top of System.IObservable<T>.
using System;

namespace UniRx
{
    /// <summary>
    /// The game names this type; it is a System.IObservable&lt;T&gt;, so System.Reactive's operators take it.
    /// </summary>
    public interface IObservable<T> : System.IObservable<T>
    {
    }

    /// <summary>
    /// Wraps an observable made by System.Reactive as a UniRx one.
    /// </summary>
    internal sealed class RxObservable<T> : IObservable<T>
    {
        private readonly System.IObservable<T> inner;

        public RxObservable(System.IObservable<T> inner)
        {
            this.inner = inner;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return inner.Subscribe(observer);
        }
    }

    /// <summary>
    /// UniRx's "no value" type.
    /// </summary>
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }
}
