/*
 * Start adds the transition effect chosen by the shared PopupManager's effect setting, falling
 * back to the default effect, and hands it the content and dim background. Show and Dismiss need
 * Start to have run first, since transition is created there.
 */
using UnityEngine;

public class JallalixPopup : JallalixPopupBase
{
	private void Start()
	{
		switch (PopupManager.effect)
		{
			case global::PopupManager.EffectType.FollowThrough:

				transition = gameObject.AddComponent<JallalixPopupFollowThroughEffect>();

				break;
			case global::PopupManager.EffectType.Default:
			default:

				transition = gameObject.AddComponent<JallalixPopupDefaultEffect>();

				break;
		}

		transition.Init(contentPopup, dimBackground);
	}

	public override void Show(System.Action action = null)
	{
		transition.PositiveTransition(action);
	}

	public override void Dismiss(System.Action action = null)
	{
		transition.DismissTransition(action);
	}
}
