namespace AnimationOrTween
{
	/// <summary>
	/// The action to take in response to a trigger.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Forward and Reverse differ only in sign, so negating one gives the other.
		/// </summary>
		Reverse	= -1,
		Toggle	=  0,
		Forward	=  1,
	}
}
