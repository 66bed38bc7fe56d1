/*
 * Enumerations for tween playback. Direction and DisableCondition share the values -1, 0 and 1, so
 * reverse or forward lines up numerically with disabling after that direction. Trigger lists input
 * events, and EnableCondition chooses whether to enable an object before playing.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Options available for OnClick events.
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
	/// Options available for Enable conditions.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// Options available for disable conditions.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
