// Stand-in for UniRx's ReactiveProperty<T>: a value whose subscribers get the current value first, then each change.
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace UniRx
{
    public class ReactiveProperty<T> : IObservable<T>, IDisposable
    {
        private readonly Subject<T> changed = new Subject<T>();
        private T value;
        private IDisposable sourceSubscription;

        public ReactiveProperty()
        {
        }

        public ReactiveProperty(T initialValue)
        {
            value = initialValue;
        }

        /// <summary>
        /// Follows the source's values.
        /// </summary>
        internal ReactiveProperty(System.IObservable<T> source)
        {
            sourceSubscription = System.ObservableExtensions.Subscribe(source, x => Value = x);
        }

        /// <summary>
        /// Setting a different value sends it to the subscribers.
        /// </summary>
        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }
                this.value = value;
                changed.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            // Sends the current value even before a followed source has sent one, so subscribers
            // first get default; UniRx holds that back until the source's first value.
            observer.OnNext(value);
            return changed.Subscribe(observer);
        }

        public void Dispose()
        {
            sourceSubscription?.Dispose();
            changed.OnCompleted();
            changed.Dispose();
        }
    }

    public class FloatReactiveProperty : ReactiveProperty<float>
    {
        public FloatReactiveProperty()
        {
        }

        public FloatReactiveProperty(float initialValue) : base(initialValue)
        {
        }
    }

    public static class ReactivePropertyExtensions
    {
        public static ReactiveProperty<T> ToReactiveProperty<T>(this IObservable<T> source)
        {
            return new ReactiveProperty<T>(source);
        }
    }
}
