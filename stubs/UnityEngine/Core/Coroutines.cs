/* Stand-in for the engine's coroutines, yield instructions and Invoke timers (not the real engine).
   A coroutine runs to its first yield at once, then resumes in the Engine loop: after the Invoke timers
   (yield null, WaitForSeconds in scaled time, a Coroutine, an AsyncOperation or other YieldInstruction),
   after a fixed step (WaitForFixedUpdate) or at the end of the frame (WaitForEndOfFrame). A yielded
   IEnumerator (also a CustomYieldInstruction such as WWW) runs nested until it finishes. */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Base of things a coroutine can yield; KeepWaiting is polled once a frame.
	public class YieldInstruction
	{
		internal virtual bool KeepWaiting { get { return false; } }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// Yieldable by deriving: the coroutine waits while keepWaiting is true (WWW derives from this).
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int phase;          // 0 after Update, 1 end of frame, 2 after a fixed step
		internal int yieldFrame;
		internal float resumeAt;
		internal YieldInstruction waitOn;
		internal override bool KeepWaiting { get { return !done; } }
	}

	internal static class Coroutines
	{
		const int AfterUpdate = 0, EndOfFrame = 1, Fixed = 2;
		static List<Coroutine> running = new List<Coroutine>();

		class Timer
		{
			internal MonoBehaviour owner;
			internal string name;
			internal float due, rate;
			internal bool cancelled;
		}
		static List<Timer> timers = new List<Timer>();

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.IsAlive() || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = mb;
			co.root = routine;
			co.stack.Push(routine);
			running.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.waitOn = null;
			co.phase = AfterUpdate;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Messages.Report(e);
					co.done = true;
					return;
				}
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				co.yieldFrame = Time.frameCount;
				co.resumeAt = 0f;
				if (y is IEnumerator && y != top)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) co.phase = EndOfFrame;
				else if (y is WaitForFixedUpdate) co.phase = Fixed;
				else if (y is YieldInstruction) co.waitOn = (YieldInstruction)y;
				return;
			}
		}

		/// Resumes the coroutines waiting for this phase (Engine calls it).
		static void Resume(int phase)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (co.done || co.phase != phase) continue;
				if (!co.owner.IsAlive()) { co.done = true; continue; }
				if (phase == AfterUpdate)
				{
					if (Time.frameCount <= co.yieldFrame || Time.time + 1e-5f < co.resumeAt) continue;
					if (co.waitOn != null && co.waitOn.KeepWaiting) continue;
				}
				Advance(co);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void ResumeAfterUpdate() { Resume(AfterUpdate); }
		internal static void ResumeEndOfFrame() { Resume(EndOfFrame); }
		internal static void ResumeFixed() { Resume(Fixed); }

		internal static void Stop(MonoBehaviour mb, IEnumerator routine)
		{
			foreach (Coroutine co in running)
				if (co.owner == mb && co.root == routine) co.done = true;
		}

		internal static void Stop(MonoBehaviour mb, Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}

		internal static void StopByName(MonoBehaviour mb, string name)
		{
			foreach (Coroutine co in running)
				if (ReferenceEquals(co.owner, mb) && co.methodName == name) co.done = true;
		}

		internal static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine co in running)
				if (ReferenceEquals(co.owner, mb)) co.done = true;
		}

		// ---- Invoke / InvokeRepeating ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			Timer t = new Timer();
			t.owner = mb;
			t.name = name;
			t.due = Time.time + time;
			t.rate = rate;
			timers.Add(t);
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (Timer t in timers)
				if (ReferenceEquals(t.owner, mb) && (name == null || t.name == name)) t.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			foreach (Timer t in timers)
				if (!t.cancelled && ReferenceEquals(t.owner, mb) && (name == null || t.name == name)) return true;
			return false;
		}

		internal static void RunInvokes()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (t.cancelled) continue;
				if (!t.owner.IsAlive()) { t.cancelled = true; continue; }
				if (Time.time + 1e-5f < t.due || !t.owner.go.activeInHierarchy) continue;
				if (t.rate > 0f) t.due += t.rate;
				else if (t.rate == 0f) t.due = Time.time + Time.deltaTime;
				else t.cancelled = true;
				Messages.Call(t.owner, t.name, null, true);
			}
			timers.RemoveAll(t => t.cancelled);
		}

		internal static void Reset()
		{
			running.Clear();
			timers.Clear();
		}
	}
}
