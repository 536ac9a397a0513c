// Stand-in for DOTween's update loop: a hidden object that steps every live tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Made on first use and kept across scene loads; when it has been destroyed (an engine reset) it is
    /// made again and the old tweens are forgotten.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                tweens.Clear();
                var go = new GameObject("DOTween Runner");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
        }

        private void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.Step(Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.isActive);
        }
    }
}
