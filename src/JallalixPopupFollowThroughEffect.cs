using System;
using UnityEngine;

/// <summary>
/// The content grows past its size and settles back when shown, and swells a little before it
/// shrinks away when dismissed.
/// </summary>
public sealed class JallalixPopupFollowThroughEffect : JallalixPopupEffectBase
{
    private const float OVERSHOOT = 1.1f;

    /// <summary>
    /// Share of the duration spent on the main movement; the rest goes to the overshoot.
    /// </summary>
    private const float MAIN_SHARE = 0.7f;

    public override void PositiveTransition(Action action = null)
    {
        dimBackground.SetActive(true);
        TweenDimBackground(dimBackgroundMaxAlpha);

        contentPopup.transform.localScale = minScale;
        ScaleTo(defaultScale * OVERSHOOT, duration * MAIN_SHARE, () =>
        {
            ScaleTo(defaultScale, duration * (1f - MAIN_SHARE), action);
        });
    }

    public override void DismissTransition(Action action = null)
    {
        TweenDimBackground(0);
        dimBackground.SetActive(false);

        ScaleTo(defaultScale * OVERSHOOT, duration * (1f - MAIN_SHARE), () =>
        {
            ScaleTo(minScale, duration * MAIN_SHARE, () =>
            {
                // Like the default effect, the content ends at zero scale even if minScale is not.
                Hide();

                if (action != null)
                {
                    action();
                }
            });
        });
    }

    /// <summary>
    /// One step; the next step is a one-shot callback, so it runs once although the same tween
    /// component is reused. With no time left the step is applied at once.
    /// </summary>
    private void ScaleTo(Vector3 scale, float seconds, Action next)
    {
        if (seconds <= 0f)
        {
            contentPopup.transform.localScale = scale;

            if (next != null)
            {
                next();
            }

            return;
        }

        var tween = TweenScale.Begin(contentPopup, seconds, scale);
        if (next != null)
        {
            tween.AddOnFinished(new EventDelegate(() => next()) { oneShot = true });
        }
    }
}
