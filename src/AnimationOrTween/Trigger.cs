using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Tween trigger, such as OnHover or OnPress.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Implicit values from 0; inserting a member renumbers every later trigger.
		/// </summary>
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
}
