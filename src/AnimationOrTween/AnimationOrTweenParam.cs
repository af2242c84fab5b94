/*
 * Holds option enums for tweens: what disabling and enabling do and which way to play, with
 * reverse, forward and inaction encoded as -1, 1 and 0.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// What should happen when the tween is disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse		= -1,
		DoNotDisable	 		= 0,
		DisableAfterForward		= 1,
	}

	/// <summary>
	/// What should happen when the tween is enabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing				= 0,
		EnableThenPlay			= 1,
	}

	/// <summary>
	/// In which direction the animation should play.
	/// </summary>

	public enum Direction
	{
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}
}
