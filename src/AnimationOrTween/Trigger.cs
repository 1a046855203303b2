using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Condition that will trigger the tween action.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Values count up from 0 in declaration order; add new members at the end to keep existing
		/// values.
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
