using System;
using UnityEngine;

/// <summary>
/// How a popup's content and dim background come and go; the settings are read from
/// JallalixPopupBase.PopupManager at Init.
/// </summary>
public abstract class JallalixPopupEffectBase : MonoBehaviour
{
    protected GameObject contentPopup;
    protected GameObject dimBackground;
    protected float duration;
    protected float dimBackgroundMaxAlpha;
    protected Vector3 minScale;

    /// <summary>
    /// The scale the content is shown at: PopupManager's maxScale.
    /// </summary>
    protected Vector3 defaultScale;

    public void Init(GameObject contentPopup, GameObject dimBackground)
    {
        this.contentPopup = contentPopup;
        this.dimBackground = dimBackground;

        var popupManager = JallalixPopupBase.PopupManager;
        duration = popupManager.duration;
        dimBackgroundMaxAlpha = popupManager.dimBackgroundMaxAlpha;
        minScale = popupManager.minScale;
        defaultScale = popupManager.maxScale;
    }

    public abstract void PositiveTransition(Action action = null);

    public abstract void DismissTransition(Action action = null);

    /// <summary>
    /// Hides at once, with no animation and no callback.
    /// </summary>
    public void Hide()
    {
        contentPopup.transform.localScale = Vector3.zero;
        dimBackground.SetActive(false);
    }

    protected void TweenDimBackground(float alpha)
    {
        TweenAlpha.Begin(dimBackground, duration, alpha);
    }

    /// <summary>
    /// A tween with no duration is finished inside Begin, before its callbacks were added, and is
    /// already off; its callbacks are run here instead.
    /// </summary>
    protected void ExecuteCallbackWhenIgnoreAnimate(UITweener tween)
    {
        if (!tween.enabled)
        {
            EventDelegate.Execute(tween.onFinished);
        }
    }
}
