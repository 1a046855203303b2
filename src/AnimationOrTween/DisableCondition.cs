namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the target when the animation finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: -1 pairs with Reverse, 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable		=  0,
		DisableAfterForward =  1,
	}
}
