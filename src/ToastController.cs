/*
 * Animates a single toast. Show fills in the label and icon and widens the box. When it is open
 * the sound plays, and Hide fades it out after a pause, then runs the callback. isAnimating stays
 * true from Show until the fade ends, so callers can tell when the next toast may start.
 */
using System;
using UnityEngine;

public class ToastController : MonoBehaviour
{
    private const float TOAST_TIME = 2f;

    private const float SHOW_DURATION = 0.2f;
    private const float HIDE_DURATION = 0.1f;

    [HideInInspector]
    public bool isAnimating = false;

    [SerializeField]
    private AudioClip audioClip;

    [SerializeField]
    private UIWidget containerWidget;
    [SerializeField]
    private UIWidget backgroundWidget;
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private UI2DSprite icon;

    void Awake()
    {
        // Both widgets start hidden until Show activates them.
        containerWidget.gameObject.SetActive(false);
        backgroundWidget.gameObject.SetActive(false);
    }

    public void Show(Sprite iconSprite, string message, Action callback = null)
    {
        isAnimating = true;
        // Set message
        label.text = message;
        icon.sprite2D = iconSprite;

        containerWidget.gameObject.SetActive(true);
        // A zero x scale lets the tween widen the box from nothing to full size in 0.2 s.
        containerWidget.gameObject.transform.localScale = new Vector3(0, 1, 1);
        containerWidget.alpha = 1;

        backgroundWidget.gameObject.SetActive(true);
        backgroundWidget.alpha = 1;

        // Do OnFinished
        EventDelegate onFinish = new EventDelegate(() =>
        {
            Main.JallalixSoundManager.PlaySound(audioClip);
            // oneShot drops the delegate after it fires, so later tweens on the same object do not
            // run it again.
            Hide(callback);
        }) { oneShot = true };

        // Show animation
        TweenScale tweenScale = TweenScale.Begin(containerWidget.gameObject, SHOW_DURATION, new Vector3(1, 1, 1));
        tweenScale.method = UITweener.Method.EaseOut;
        tweenScale.AddOnFinished(onFinish);
    }

    private void Hide(Action callback)
    {
        // Do OnFinished
        EventDelegate onFinish = new EventDelegate(() =>
        {
            isAnimating = false;

            containerWidget.gameObject.SetActive(false);
            backgroundWidget.gameObject.SetActive(false);

            if (callback != null)
            {
                callback();
            }
        }) { oneShot = true };

        // Hide animation
        TweenAlpha backgroundTween = TweenAlpha.Begin(backgroundWidget.gameObject, HIDE_DURATION, 0, 0);
        // Both fades wait 2 s and then take 0.1 s, so a toast lasts about 2.3 s including the 0.2
        // s opening.
        backgroundTween.delay = TOAST_TIME;
        backgroundTween.method = UITweener.Method.EaseOut;

        TweenAlpha containerTween = TweenAlpha.Begin(containerWidget.gameObject, HIDE_DURATION, 0, 0);
        containerTween.delay = TOAST_TIME;
        containerTween.method = UITweener.Method.EaseIn;
        // Only the container fade ends the toast. isAnimating is cleared before the callback runs,
        // so a chained Show can start.
        containerTween.AddOnFinished(onFinish);
    }
}
