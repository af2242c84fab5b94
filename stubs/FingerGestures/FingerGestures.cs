/*
 * Stand-in for the FingerGestures input library (the FingerGestures base component and its events).
 * Not the real library. Each frame the component reads every finger's phase and position through the
 * overridable GetPhase/GetPosition (a subclass maps them to the mouse: finger index = mouse button) and
 * raises the static events:
 * - a finger that stays down is stationary: OnFingerStationaryBegin when it goes down or stops moving,
 *   OnFingerStationary every later frame with the time since it began, OnFingerStationaryEnd when it
 *   moves or lifts;
 * - a finger that moves raises OnFingerMoveBegin, OnFingerMove (time since the move began) and
 *   OnFingerMoveEnd the same way;
 * - a short press (tapMaxDuration) and release that stayed within tapMaxDistance is OnTap(pos, 1);
 * - a press released within swipeMaxDuration, more than swipeMinDistance px from where it went down,
 *   is OnSwipe(startPos, signed angle in degrees from +x, distance, distance per second);
 * - OnFingersUpdated fires every frame after the fingers are updated; Touches lists the fingers down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerStationaryBeginEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerStationaryEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void FingerStationaryEndEventHandler(int fingerIndex, Vector2 fingerPos, float elapsedTime);
	public delegate void TapEventHandler(Vector2 fingerPos, int tapCount);
	public delegate void SwipeEventHandler(Vector2 startPos, float signedAngle, float distance, float velocity);
	public delegate void FingersUpdatedEventHandler();

	public static event FingerStationaryBeginEventHandler OnFingerStationaryBegin;
	public static event FingerStationaryEventHandler OnFingerStationary;
	public static event FingerStationaryEndEventHandler OnFingerStationaryEnd;
	public static event FingerStationaryBeginEventHandler OnFingerMoveBegin;
	public static event FingerStationaryEventHandler OnFingerMove;
	public static event FingerStationaryEndEventHandler OnFingerMoveEnd;
	public static event TapEventHandler OnTap;
	public static event SwipeEventHandler OnSwipe;
	public static event FingersUpdatedEventHandler OnFingersUpdated;

	public enum FingerPhase
	{
		None,
		Began,
		Moved,
		Stationary,
		Ended
	}

	[Serializable]
	public class Finger
	{
		public int Index;
		public FingerPhase Phase = FingerPhase.None;
		public bool IsDown;
		public Vector2 Position;
		public Vector2 StartPosition;
		public float StartTime;
		internal bool moving;
		internal bool stationary;
		internal bool leftTapArea;
		internal float stateStartTime;

		public Finger(int index)
		{
			Index = index;
		}
	}

	public interface IFingerList : IEnumerable<Finger>
	{
		Finger this[int index] { get; }
		int Count { get; }
	}

	class FingerList : IFingerList
	{
		public readonly List<Finger> items = new List<Finger>();
		public Finger this[int index] { get { return items[index]; } }
		public int Count { get { return items.Count; } }
		public IEnumerator<Finger> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	/// <summary>Number of fingers read each frame (indices 0 .. count-1).</summary>
	public int fingerCount = 2;
	public float tapMaxDuration = 0.3f;
	public float tapMaxDistance = 5f;
	public float swipeMinDistance = 50f;
	public float swipeMaxDuration = 0.3f;
	Finger[] fingers;
	static FingerList touches = new FingerList();

	/// <summary>The fingers that are down, as of the last update.</summary>
	public static IFingerList Touches { get { return touches; } }

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual FingerPhase GetPhase(Finger finger)
	{
		return FingerPhase.None;
	}

	protected virtual Vector2 GetPosition(Finger finger)
	{
		return finger.Position;
	}

	/// <summary>The scene object whose 2D collider lies under the screen point, or null.</summary>
	public static GameObject PickObject(Vector2 screenPos)
	{
		Camera cam = Camera.main;
		if (cam == null)
			return null;
		Vector3 world = cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, -cam.transform.position.z));
		foreach (Collider2D c in Engine.LiveComponents<Collider2D>())
		{
			if (c.enabled && c.gameObject.activeInHierarchy && c.OverlapPoint(new Vector2(world.x, world.y)))
				return c.gameObject;
		}
		return null;
	}

	protected virtual void Update()
	{
		if (fingers == null || fingers.Length != fingerCount)
		{
			fingers = new Finger[fingerCount];
			for (int i = 0; i < fingerCount; i++)
				fingers[i] = new Finger(i);
		}
		touches.items.Clear();
		foreach (Finger f in fingers)
		{
			FingerPhase phase = GetPhase(f);
			Vector2 pos = GetPosition(f);
			UpdateFinger(f, phase, pos);
			f.Phase = phase;
			if (f.IsDown)
				touches.items.Add(f);
		}
		if (OnFingersUpdated != null)
			OnFingersUpdated();
	}

	void UpdateFinger(Finger f, FingerPhase phase, Vector2 pos)
	{
		float now = Time.time;
		bool down = phase == FingerPhase.Began || phase == FingerPhase.Moved || phase == FingerPhase.Stationary;
		if (down && (!f.IsDown || phase == FingerPhase.Began))
		{
			if (f.IsDown)
				Release(f, f.Position, now);
			f.IsDown = true;
			f.StartPosition = pos;
			f.Position = pos;
			f.StartTime = now;
			f.leftTapArea = false;
			BeginStationary(f, pos, now);
			return;
		}
		if (!down)
		{
			if (f.IsDown)
				Release(f, pos, now);
			return;
		}
		f.Position = pos;
		if ((pos - f.StartPosition).magnitude > tapMaxDistance)
			f.leftTapArea = true;
		if (phase == FingerPhase.Moved)
		{
			if (f.stationary)
			{
				EndStationary(f, pos, now);
				f.moving = true;
				f.stateStartTime = now;
				if (OnFingerMoveBegin != null)
					OnFingerMoveBegin(f.Index, pos);
			}
			else if (OnFingerMove != null)
				OnFingerMove(f.Index, pos, now - f.stateStartTime);
		}
		else
		{
			if (f.moving)
			{
				EndMove(f, pos, now);
				BeginStationary(f, pos, now);
			}
			else if (OnFingerStationary != null)
				OnFingerStationary(f.Index, pos, now - f.stateStartTime);
		}
	}

	void BeginStationary(Finger f, Vector2 pos, float now)
	{
		f.stationary = true;
		f.stateStartTime = now;
		if (OnFingerStationaryBegin != null)
			OnFingerStationaryBegin(f.Index, pos);
	}

	void EndStationary(Finger f, Vector2 pos, float now)
	{
		f.stationary = false;
		if (OnFingerStationaryEnd != null)
			OnFingerStationaryEnd(f.Index, pos, now - f.stateStartTime);
	}

	void EndMove(Finger f, Vector2 pos, float now)
	{
		f.moving = false;
		if (OnFingerMoveEnd != null)
			OnFingerMoveEnd(f.Index, pos, now - f.stateStartTime);
	}

	/// <summary>The finger lifted: end its state, then recognise a tap or a swipe.</summary>
	void Release(Finger f, Vector2 pos, float now)
	{
		f.Position = pos;
		if (f.stationary)
			EndStationary(f, pos, now);
		if (f.moving)
			EndMove(f, pos, now);
		f.IsDown = false;
		float duration = now - f.StartTime;
		Vector2 delta = pos - f.StartPosition;
		float distance = delta.magnitude;
		if (!f.leftTapArea && distance <= tapMaxDistance && duration <= tapMaxDuration)
		{
			if (OnTap != null)
				OnTap(pos, 1);
		}
		else if (distance > swipeMinDistance && duration <= swipeMaxDuration)
		{
			if (OnSwipe != null)
				OnSwipe(f.StartPosition, Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg, distance, distance / Mathf.Max(duration, 0.0001f));
		}
	}
}

/// <summary>Base of the gesture recognizer components: says how many fingers the gesture needs.</summary>
public abstract class GestureRecognizer : MonoBehaviour
{
	protected abstract int GetRequiredFingerCount();
}
