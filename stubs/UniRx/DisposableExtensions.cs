// Stand-in for UniRx's AddTo: ties a subscription to a CompositeDisposable or to a game object's life.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class DisposableExtensions
    {
        /// <summary>
        /// Disposed when the component's game object is destroyed (at once if it already is).
        /// </summary>
        public static T AddTo<T>(this T disposable, Component gameObjectComponent) where T : IDisposable
        {
            if (gameObjectComponent == null)
            {
                disposable.Dispose();
                return disposable;
            }
            var go = gameObjectComponent.gameObject;
            var trigger = go.GetComponent<DisposeOnDestroy>();
            if (trigger == null)
            {
                trigger = go.AddComponent<DisposeOnDestroy>();
            }
            trigger.Items.Add(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }

    /// <summary>
    /// Hidden component that disposes what was added to its object when the object is destroyed.
    /// </summary>
    internal class DisposeOnDestroy : MonoBehaviour
    {
        internal readonly List<IDisposable> Items = new List<IDisposable>();

        private void OnDestroy()
        {
            foreach (var item in Items.ToArray())
            {
                item.Dispose();
            }
            Items.Clear();
        }
    }
}
