// Stand-in for UniRx's main-thread dispatcher: a hidden object whose coroutines run the observables on the engine's frames.
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Made on first use and kept across scene loads; made again if it was destroyed.
    /// </summary>
    internal class ObservableRunner : MonoBehaviour
    {
        private static ObservableRunner instance;

        internal static ObservableRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("UniRx Runner");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<ObservableRunner>();
                }
                return instance;
            }
        }
    }
}
