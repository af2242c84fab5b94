/*
 * Base for gesture recognizers with a configurable finger count and start and current positions
 * that only subclasses can set.
 */
using UnityEngine;

public abstract class AveragedGestureRecognizer : GestureRecognizer
{
	public int RequiredFingerCount = 1;

	protected override int GetRequiredFingerCount()
	{
		return RequiredFingerCount;
	}

	Vector2 startPos = Vector2.zero;
	Vector2 pos = Vector2.zero;

	public Vector2 StartPosition
	{
		get { return startPos; }
		protected set { startPos = value; }
	}

	public Vector2 Position
	{
		get { return pos; }
		protected set { pos = value; }
	}
}
