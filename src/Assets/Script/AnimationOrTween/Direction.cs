namespace AnimationOrTween
{
	/// <summary>
	/// Direction.
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// Reverse is -1, so Toggle is 0 and Forward is 1.
		/// </summary>
		Reverse = -1,
		Toggle,
		Forward,
	}
	/// <summary>
	/// Enable condition.
	/// </summary>
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
	/// <summary>
	/// Disable condition.
	/// </summary>
	public enum DisableCondition
	{
		/// <summary>
		/// Numbered -1, 0, 1 to mirror Reverse, Toggle and Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward,
	}
}
