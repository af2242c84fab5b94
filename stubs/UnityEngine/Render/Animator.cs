/*
 * Stand-in for UnityEngine's Animator (not the real library). There is no state machine and no
 * curves: it keeps the parameters the game sets, and runs the animation events that the host
 * registers (AddEvent) on a time line, sending them to the object like Unity does.
 *  - The default clip starts the first time the animator runs; it is clipLength long (0 = no end)
 *    and restarts after that when loop is set.
 *  - A parameter clip (re)starts whenever its parameter is set true, triggered, or given a new
 *    int/float value; its events fire that many seconds later.
 * Time advances by dt * speed while the animator is enabled, its object active and speed > 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[Serializable]
		class Param
		{
			public string name;
			public bool b;
			public int i;
			public float f;
		}

		[Serializable]
		class AnimEvent
		{
			public string parameter; // null for the default clip
			public float time;
			public string function;
		}

		[Serializable]
		class Clip
		{
			public string parameter; // null for the default clip
			public float time;
			public bool running;
			public bool fresh;       // nothing fired yet since it (re)started: events at time 0 are due
		}

		public float speed = 1f;
		public float clipLength;
		public bool loop;
		List<Param> m_Params = new List<Param>();
		List<AnimEvent> m_Events = new List<AnimEvent>();
		List<Clip> m_Clips = new List<Clip>();
		bool m_DefaultStarted;

		Param Get(string name)
		{
			foreach (Param p in m_Params)
				if (p.name == name)
					return p;
			Param n = new Param();
			n.name = name;
			m_Params.Add(n);
			return n;
		}

		public bool GetBool(string name) { return Get(name).b; }
		public int GetInteger(string name) { return Get(name).i; }
		public float GetFloat(string name) { return Get(name).f; }

		public void SetBool(string name, bool value)
		{
			Param p = Get(name);
			bool was = p.b;
			p.b = value;
			if (value && !was)
				Restart(name);
		}
		public void SetInteger(string name, int value)
		{
			Param p = Get(name);
			if (p.i == value)
				return;
			p.i = value;
			Restart(name);
		}
		public void SetFloat(string name, float value)
		{
			Param p = Get(name);
			if (p.f == value)
				return;
			p.f = value;
			Restart(name);
		}
		public void SetTrigger(string name)
		{
			Get(name).b = true;
			Restart(name);
		}
		public void ResetTrigger(string name) { Get(name).b = false; }

		/// Host hook: an event on the default clip.
		public void AddEvent(float time, string function) { AddEvent(null, time, function); }
		/// Host hook: an event `time` seconds after `parameter` is set.
		public void AddEvent(string parameter, float time, string function)
		{
			AnimEvent e = new AnimEvent();
			e.parameter = parameter;
			e.time = time;
			e.function = function;
			m_Events.Add(e);
		}

		Clip FindClip(string parameter)
		{
			foreach (Clip c in m_Clips)
				if (c.parameter == parameter)
					return c;
			Clip n = new Clip();
			n.parameter = parameter;
			m_Clips.Add(n);
			return n;
		}

		void Restart(string parameter)
		{
			Clip c = FindClip(parameter);
			c.time = 0f;
			c.running = true;
			c.fresh = true;
		}

		bool Running { get { return this != null && enabled && gameObject.activeInHierarchy && speed > 0f; } }

		/// Advances every running animator (called by the engine once a frame, after coroutines).
		internal static void StepAll(float dt)
		{
			foreach (Animator a in Engine.LiveComponents<Animator>())
				if (a.Running)
					a.Advance(dt * a.speed);
		}

		void Advance(float dt)
		{
			if (!m_DefaultStarted)
			{
				m_DefaultStarted = true;
				Restart(null);
			}
			foreach (Clip c in m_Clips.ToArray())
			{
				if (c.running && !RunClip(c, dt))
					return;
			}
		}

		/// Moves one clip forward; false when an event stopped the animator.
		bool RunClip(Clip c, float dt)
		{
			float length = c.parameter == null ? clipLength : 0f;
			float from = c.time, to = c.time + dt;
			while (true)
			{
				bool ends = length > 0f && to >= length;
				bool fresh = c.fresh;
				c.fresh = false;
				if (!Fire(c.parameter, from, ends ? length : to, fresh))
					return false;
				if (!ends)
				{
					c.time = to;
					return true;
				}
				if (!loop)
				{
					c.time = length;
					c.running = false;
					return true;
				}
				to -= length;
				from = 0f;
				c.fresh = true;
			}
		}

		/// Sends the clip's events whose time is in (from, to] ([from, to] when fresh), in time order.
		bool Fire(string parameter, float from, float to, bool fresh)
		{
			List<AnimEvent> due = new List<AnimEvent>();
			foreach (AnimEvent e in m_Events)
				if (e.parameter == parameter && (fresh ? e.time >= from : e.time > from) && e.time <= to)
					due.Add(e);
			foreach (AnimEvent e in due.OrderBy(x => x.time).ToList())
			{
				gameObject.SendMessage(e.function, null, SendMessageOptions.DontRequireReceiver);
				if (!Running)
					return false;
			}
			return true;
		}
	}
}
