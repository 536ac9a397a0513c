/*
 * Base for popups, holding the shared PopupManager, the content and dim-background objects, and
 * the effect that subclasses create; Hide delegates to that effect.
 */
using UnityEngine;

public abstract class JallalixPopupBase : MonoBehaviour
{
	public static PopupManager PopupManager { set; get; }

	[SerializeField]
	protected GameObject contentPopup;

	[SerializeField]
	protected GameObject dimBackground;

	protected JallalixPopupEffectBase transition;

	public void Hide()
	{
		transition.Hide();
	}

	public abstract void Show(System.Action action = null);

	public abstract void Dismiss(System.Action action = null);
}
