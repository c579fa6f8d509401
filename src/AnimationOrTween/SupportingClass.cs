/// <summary>
/// This file is to collect supporting classes that are used in the Animation Task
/// </summary>
using UnityEngine;

/// <summary>
/// Shared enums and delegates for the animation code.
/// </summary>
public enum EffectMode {Mission, Normal, SpeedUp};
public delegate void DelegateVoid();
public enum StateAction {Idle, Running, Transforming};
/// <summary>
/// Without an access modifier this enum is internal to the assembly.
/// </summary>
enum BombState {StateTicking, StateExplodingAir, StateExplodingGround};

namespace AnimationOrTween
{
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
	/// The values are signs: -1 plays backward, 1 plays forward and 0 toggles.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Follows the same sign convention as Direction.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
