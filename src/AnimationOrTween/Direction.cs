using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction expresses whether the animation should play forward, reverse, or be disabled?
	/// </summary>
	public enum Direction
	{
		/// <summary>
		/// The sign carries the direction: -1 reverses, 1 plays forward, 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
