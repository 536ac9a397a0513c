/*
 * Extends UIButton with a click sound, hover and press scale, and per-state label colors. In play
 * mode, OnInit pulls defaults from the static ButtonManager for each use flag that is set, and
 * keeps the inspector values where a flag is off. SetState is the path that recolors the label and
 * enables or disables the collider to match the state.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class JallalixButton : UIButton
{
	/// <summary>
	/// Must be assigned before OnInit runs in play mode whenever any default flag is set, because
	/// it is dereferenced without a check.
	/// </summary>
	public static ButtonManager ButtonManager { set; get; }
	public static JallalixSoundManager SoundManager { set; get; }

	[HideInInspector, SerializeField]
	public Color startColor = Color.white;
	[HideInInspector, SerializeField]
	public bool useDefaultScale = true;

	[SerializeField, HideInInspector]
	public bool overrideStartColor;
	[SerializeField, HideInInspector]
	public bool useDefaultSound = true;
	[SerializeField, HideInInspector]
	public bool useDefaultVolume = true;

	[HideInInspector, SerializeField]
	public Vector3 hoverScale;
	[SerializeField, HideInInspector]
	public Vector3 pressScale;
	[SerializeField, HideInInspector]
	public float scaleDuration;

	[SerializeField, HideInInspector]
	public AudioClip clickSound;
	[SerializeField, HideInInspector]
	public float volume;

	[HideInInspector, SerializeField]
	public bool hasLabel;
	[SerializeField, HideInInspector]
	public UILabel label;
	[HideInInspector, SerializeField]
	public Color labelNormalColor = Color.white;
	[SerializeField, HideInInspector]
	public Color labelHoverColor = Color.white;
	[SerializeField, HideInInspector]
	public Color labelPressedColor = Color.white;
	[HideInInspector, SerializeField]
	public Color labelDisabledColor = Color.white;

	[HideInInspector, SerializeField]
	public ButtonType type;

	private Dictionary<State, Color> labelColorDict;
	private UIButtonScale buttonScale;
	
	protected override void OnInit()
	{
		base.OnInit();

		if (Application.isPlaying)
		{
			InitializeLabelColorDict();

			// Optional; when it is absent, SetScale does nothing.
			buttonScale = GetComponent<UIButtonScale>();

			if (useDefaultVolume)
			{
				SetVolume(ButtonManager.GetVolumeSound());
			}

			if (useDefaultSound)
			{
				SetSound(ButtonManager.GetSound(type));
			}

			if (useDefaultScale)
			{
				SetScale(ButtonManager.hoverScale, ButtonManager.pressScale, ButtonManager.scaleDuration);
			}

			if (hasLabel)
			{
				SetLabelColor(mState);
			}
			
			if (overrideStartColor)
			{
				mDefaultColor = startColor;
				mStartingColor = mDefaultColor;
			}
		}
	}

	protected override void OnClick()
	{
		base.OnClick();
		// Unlike PlaySound, this plays nothing when the component is disabled.
		if (enabled && SoundManager != null && clickSound != null)
		{
			SoundManager.PlaySound(clickSound, volume);
		}
	}

	/// <summary>
	/// Force to play sound regardless of enable state.
	/// </summary>
	public void PlaySound()
	{
		if (SoundManager != null && clickSound != null)
		{
			SoundManager.PlaySound(clickSound, volume);
		}
	}

	/// <summary>
	/// Enabled or disabled. Instead of using UIButtonColor.State.Disabled, we use this function.
	/// So that we can see the state of button in design mode.
	/// </summary>
	public void SetState(bool isEnabled)
	{
		State state = isEnabled ? State.Normal : State.Disabled;
		SetState(state, true);
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);

		SetLabelColor(state);

		// Disabling the collider keeps a Disabled button from being hit by input raycasts.
		Collider collider = GetComponent<Collider>();
		bool isEnabled = (state != State.Disabled);
		if (collider.IsNotNull())
		{
			collider.enabled = isEnabled;
		}
	}

	public void SetSound(AudioClip sound)
	{
		if (sound != null)
		{
			// A null clip keeps the current clickSound, so a null from ButtonManager leaves the
			// inspector clip in place.
			clickSound = sound;
		}
	}

	public void SetVolume(float volume)
	{
		this.volume = volume;
	}

	public void SetScale(Vector3 hoverScale, Vector3 pressScale, float duration)
	{
		if (buttonScale.IsNotNull())
		{
			buttonScale.hover = hoverScale;
			buttonScale.pressed = pressScale;
			buttonScale.duration = duration;
		}
	}

	public void SetLabelColor(State buttonState)
	{
		// labelColorDict is built only in play mode by OnInit, so in edit mode the label keeps its
		// color.
		if (Application.isPlaying)
		{
			Color color = labelColorDict[buttonState];
			SetLabelColor(color);
		}
	}

	public void SetLabelColor(Color color)
	{
		if(!CanEditLabel())
			return;

		label.color = color;
	}

	private bool CanEditLabel()
	{
		return label != null && hasLabel;
	}

	private void InitializeLabelColorDict()
	{
		// Colors are copied when this runs, so later edits to the label color fields take effect
		// only if it is rebuilt. A state missing here throws on lookup.
		labelColorDict = new Dictionary<State, Color>()
		{
			{State.Normal,labelNormalColor},
			{State.Hover,labelHoverColor},
			{State.Pressed,labelPressedColor},
			{State.Disabled,labelDisabledColor}
		};
	}
}
