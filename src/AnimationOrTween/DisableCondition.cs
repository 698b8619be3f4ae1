using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the panel and animation once it's complete playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs mirror Direction: -1 pairs with Reverse and 1 pairs with Forward.
		/// </summary>
		DisableAfterReverse = -1, // Disable after playback finishes in a reversed direction
		DoNotDisable = 0, // Do not disable after play finishes
		DisableAfterForward = 1, // Diasble after playback finishes in a forward direction
	}
}
