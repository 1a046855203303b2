namespace AnimationOrTween
{
	/// <summary>
	/// Condition to use when the target object(s) are disabled and the Play function is called.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Values are implicit, so reordering members changes their integer values.
		/// </summary>
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}
