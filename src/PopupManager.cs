using UnityEngine;

/// <summary>
/// Shared popup settings; JallalixPopupBase.PopupManager must point at an instance before any
/// popup's Start runs.
/// </summary>
[ExecuteInEditMode]
public class PopupManager : MonoBehaviour
{
	public enum EffectType
	{
		Default,

		FollowThrough
	}

	[SerializeField, HideInInspector]
	public EffectType effect;

	[SerializeField, HideInInspector]
	public float duration;

	[SerializeField, HideInInspector]
	public float dimBackgroundMaxAlpha;

	[HideInInspector, SerializeField]
	public Vector3 minScale;

	[SerializeField, HideInInspector]
	public Vector3 maxScale;
}
