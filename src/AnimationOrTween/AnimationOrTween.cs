namespace AnimationOrTween
{
	/// <summary>
	/// Playback direction of an animation or tween.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// The sign matches the playback direction; Toggle is 0 because it has no fixed direction
		/// of its own.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// When the target should be disabled after playing.
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// The signs pair with Direction: negative disables after reverse playback, positive after
		/// forward, zero never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do with a disabled target before playing.
	/// </summary>
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Event that starts the animation or tween.
	/// </summary>
	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,
		OnHoverTrue = 3,
		OnHoverFalse = 4,
		OnPressTrue = 5,
		OnPressFalse = 6,
		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,
	}
}
