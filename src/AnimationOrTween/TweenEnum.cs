namespace AnimationOrTween
{
	/// <summary>
	/// Direction that tween will animate the object in.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are the signs -1 and +1; Toggle is 0 and is also the default value.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when the tweening finished playing:
	/// -1 = set the object to be disabled after reversing the animation.
	///  0 = don't do anything (default).
	///  1 = set the object to be disabled after playing the animation forward.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Shares the -1, 0 and +1 layout with Direction, so DoNotDisable is the default.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when the tweening that will be performed is enabled in the inspector:
	/// DoNothing = do nothing, the component will be left active (default).
	/// EnableThenPlay = active the component before playing.
	/// IgnoreDisabledState = no matter the state of the component, play the animation.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so an unset field behaves as the documented default.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Trigger condition determines when the tweening happens.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Implicitly numbered from 0, so OnClick is the default. Appending keeps stored values;
		/// inserting shifts them.
		/// </summary>
		OnClick, // Tween when the object is clicked
		OnHover, // Tween when the object is hovered over
		OnPress, // Tween when the object is pressed
		OnHoverTrue, // Tween when the object is being hovered over
		OnHoverFalse, // Tween when the object is not being hovered over
		OnPressTrue, // Tween when the object is being pressed
		OnPressFalse, // Tween when the object is not being pressed
		/// <summary>
		/// OnActivate is 7 and OnActivateTrue is 8; they are separate values despite the shared
		/// meaning.
		/// </summary>
		OnActivate, // Tween when the boolean value becomes 'true'
		OnActivateTrue, // Same as above
		OnActivateFalse, // Tween when the boolean value becomes 'false'
		OnDoubleClick, // Tween when the object is double-clicked.
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
