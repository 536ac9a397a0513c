/*
 * Show turns on the dim background, fades it to its maximum alpha, and scales the content up from
 * minScale to defaultScale. Dismiss fades the dim background out and shrinks the content.
 */
using System;
using UnityEngine;

public sealed class JallalixPopupDefaultEffect : JallalixPopupEffectBase
{
	public override void PositiveTransition(Action action = null)
	{
		dimBackground.SetActive(true);
		TweenDimBackground(dimBackgroundMaxAlpha);

		// Set scale of popup to min
		contentPopup.transform.localScale = minScale;

		// Scale popup from min to default
		var tween = TweenScale.Begin(contentPopup, duration, defaultScale);

		if (action.IsNotNull())
		{
			tween.AddOnFinished(() =>
			{
				action();
			});
		}

		ExecuteCallbackWhenIgnoreAnimate(tween);
	}

	public override void DismissTransition(Action action = null)
	{
		TweenDimBackground(0);

		var tween = TweenScale.Begin(contentPopup, duration, minScale);

		tween.AddOnFinished(() =>
		{
			// Zeroing the scale and hiding the background wait for the tween to finish, so the
			// popup stays visible while it shrinks, and the callback runs last.
			contentPopup.transform.localScale = Vector3.zero;
			dimBackground.SetActive(false);

			if (action.IsNotNull())
			{
				action();
			}
		});

		ExecuteCallbackWhenIgnoreAnimate(tween);
	}
}
