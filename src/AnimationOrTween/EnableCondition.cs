using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the panel if the object is not visible (alpha = 0f)?
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Explicit 0 and 1; adding a member needs its own explicit value.
		/// </summary>
		DoNothing = 0,	// Do nothing, do not change anything
		EnableThenPlay = 1,	// Enable the panel and then play the specified animation forward
	}
}
