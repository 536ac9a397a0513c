/*
 * Waits for main setup and then for news pod setup, and shows this badge only when HasUpdateNews
 * is true.
 */
using System;
using UniRx;
using UnityEngine;

public class NewsNotificationComponent : MonoBehaviour
{
    void Start()
    {
        Main.WaitSetupFinishObservable()
            .ContinueWith(_ => Main.NewsManager.WaitFinishNewsPodSetupObservable())
            .Subscribe((newsPod) =>
            {
                gameObject.SetActive(Main.NewsManager.HasUpdateNews);
            });
    }
}
