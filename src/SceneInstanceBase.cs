using System;
using UniRx;
using UnityEngine;

namespace ProjectMiryn.SceneInstance
{
    /// <summary>
    /// Base of every scene controller. OnInit runs once the game's setup has finished; the scene
    /// fader covers the screen before a scene change and clears when the next scene starts.
    /// </summary>
    public abstract class SceneInstanceBase<T> : MonoInstance<T> where T : MonoBehaviour
    {
        private const string SCENE_FADER_PATH = "Prefabs/SceneFader";
        private const string SCENE_FADER_NAME = "SceneFader";
        private const float SCENE_FADER_DURATION = 0.5f;

        /// <summary>
        /// Waits for Main.WaitSetupFinishObservable, then runs OnInit; nothing runs if this object
        /// is destroyed first.
        /// </summary>
        protected virtual void Start()
        {
            Main.WaitSetupFinishObservable()
                .Subscribe(_ => OnInit())
                .AddTo(this);
        }

        /// <summary>
        /// Clears the fader left covering the screen by the previous scene's change.
        /// </summary>
        protected virtual void OnInit()
        {
            HideSceneFader();
        }

        /// <summary>
        /// Receives NavigationManager's "OnPause" broadcast, sent before it loads another scene.
        /// </summary>
        protected virtual void OnPause()
        {
        }

        /// <summary>
        /// Receives NavigationManager's "OnResume" broadcast, sent to the active scene after a
        /// scene unloads.
        /// </summary>
        protected virtual void OnResume()
        {
        }

        /// <summary>
        /// Fades the fader in to full alpha, then calls onFaded. The fader is the active object
        /// tagged "Fader", else the one kept under the main UI panel, else a new one made there.
        /// A fader that cannot show (its panel hidden) calls back at once.
        /// </summary>
        protected void ShowSceneFader(Action onFaded)
        {
            GameObject fader = GameObject.FindWithTag(MirynConstants.TAG_FADER);
            if (fader == null)
            {
                fader = FindMainUIFader();
            }

            if (fader == null)
            {
                fader = CreateSceneFader();
            }

            fader.SetActive(true);
            if (!fader.activeInHierarchy)
            {
                onFaded();
                return;
            }

            TweenAlpha tween = TweenAlpha.Begin(fader, SCENE_FADER_DURATION, 1f);
            var finished = new EventDelegate(() => onFaded());
            // Begin reuses the tween on the fader, so the handler runs for this fade only.
            finished.oneShot = true;
            tween.AddOnFinished(finished);
        }

        private void HideSceneFader()
        {
            GameObject fader = FindMainUIFader();
            if (fader == null || !fader.activeSelf)
            {
                return;
            }

            if (!fader.activeInHierarchy)
            {
                fader.SetActive(false);
                return;
            }

            TweenAlpha tween = TweenAlpha.Begin(fader, SCENE_FADER_DURATION, 0f);
            var finished = new EventDelegate(() => fader.SetActive(false));
            finished.oneShot = true;
            tween.AddOnFinished(finished);
        }

        /// <summary>
        /// The fader made by CreateSceneFader, found even while it or its panel is inactive.
        /// </summary>
        private GameObject FindMainUIFader()
        {
            Transform fader = Main.UIManager.mainUIPanel.transform.Find(SCENE_FADER_NAME);
            return fader != null ? fader.gameObject : null;
        }

        /// <summary>
        /// Makes the fader under the main UI panel, which is kept across scene loads.
        /// </summary>
        private GameObject CreateSceneFader()
        {
            GameObject prefab = Resources.Load<GameObject>(SCENE_FADER_PATH);
            if (prefab == null)
            {
                throw new SceneFaderPrefabIsNotExistException(
                    new System.IO.FileNotFoundException("No prefab at Resources/" + SCENE_FADER_PATH));
            }

            GameObject fader = MonoSingleton<GameObjectUtil>.Instance.AddChild(Main.UIManager.mainUIPanel, prefab);
            fader.name = SCENE_FADER_NAME;
            fader.tag = MirynConstants.TAG_FADER;
            return fader;
        }
    }
}
