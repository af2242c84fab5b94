/*
 * Stand-in for NGUI's EventDelegate: a callback kept in a list (a button's onClick, a slider's
 * onChange, a tween's onFinished). Not the real library: own code written from the callers in src/.
 * A delegate is either a C# callback or a (MonoBehaviour target, method name) pair, the way a scene
 * wires a button to a script method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>Removed from its list after it has run once from EventDelegate.Execute(list).</summary>
	public bool oneShot = false;

	Callback mCallback;
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool isValid
	{
		get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	/// <summary>Runs the callback (or the target's parameterless method). False if there is none.</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public |
					BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try { m.Invoke(mTarget, null); }
					catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
					return true;
				}
			}
		}
		return false;
	}

	bool Matches(Callback call)
	{
		return mCallback != null && mCallback.Equals(call);
	}

	public override string ToString()
	{
		if (mCallback != null) return mCallback.Method.Name;
		return mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : "[none]";
	}

	/// <summary>Runs every delegate of the list, on a copy so a delegate may change the list.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		List<EventDelegate> copy = new List<EventDelegate>(list);
		foreach (EventDelegate del in copy)
		{
			if (del == null) continue;
			del.Execute();
			if (del.oneShot) list.Remove(del);
		}
	}

	/// <summary>Adds the callback unless the list already has it; returns its delegate.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate del in list)
			if (del != null && del.Matches(callback)) return del;
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	/// <summary>Adds the delegate unless the list already holds it.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null || list.Contains(ev)) return;
		if (ev.mCallback != null)
			foreach (EventDelegate del in list)
				if (del != null && del.Matches(ev.mCallback)) return;
		list.Add(ev);
	}

	/// <summary>Makes the callback the list's only delegate.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Removes the delegates of this callback; true if one was found.</summary>
	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		return list.RemoveAll(del => del != null && del.Matches(callback)) > 0;
	}
}
