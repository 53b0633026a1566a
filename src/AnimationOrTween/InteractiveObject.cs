using LitJson;

namespace AnimationOrTween
{
	/// <summary>
	/// The state that will be considered "active".
	/// </summary>
	
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
	
	/// <summary>
	/// The direction the tweens will play. If "Toggle" is chosen, the tweens will reverse themselves.
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// The sign gives the play direction: -1 plays backward, 1 forward, and 0 flips whichever
		/// way the tween last played.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// The condition in which to disable the target object or behaviour.
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction: -1 disables after a reverse play, 1 after a forward play, 0
		/// never.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	
	/// <summary>
	/// The condition in which to enable the target object or behaviour.
	/// </summary>
	
	public enum EnableCondition
	{
		/// <summary>
		/// Zero is the default, so an unset field leaves the target as it is.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
