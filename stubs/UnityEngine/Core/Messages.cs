/* Part of the UnityEngine stand-in (not the real engine): calling game messages (Awake, Update, SendMessage
   names...) by name on the most-derived class that declares them, public or private, and the lifecycle
   bookkeeping (Awake once, OnEnable/OnDisable on every change of "active and enabled"). */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (cache.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n > 1) continue;
					if (found == null || n == 0) found = m; // both forms declared: the one without a parameter
				}
				if (found != null) break;
			}
			cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(Type type, string name)
		{
			return Find(type, name) != null;
		}

		/// Calls the message; exceptions are reported, not thrown. If it returns an IEnumerator and
		/// startCoroutine is set, it runs as a coroutine of that behaviour.
		internal static object Call(Component c, string name, object arg, bool startCoroutine)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				args = new object[] { arg };
			}
			object result;
			try
			{
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (startCoroutine && mb != null && result is IEnumerator)
				mb.StartCoroutine((IEnumerator)result);
			return result;
		}

		/// Prints an exception like the engine's console: type, message and the first stack line.
		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
			string stack = e.StackTrace;
			if (!string.IsNullOrEmpty(stack))
				Console.WriteLine("  " + stack.Split('\n')[0].Trim());
		}
	}

	internal static class Lifecycle
	{
		/// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
		internal static void Refresh(Behaviour b)
		{
			if (Engine.building || b.destroyed || ReferenceEquals(b.go, null) || b.go.destroyed) return;
			GameObject g = b.go;
			bool active = g.InScene && g.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Messages.Call(b, "Awake", null, false);
				if (b.destroyed || g.destroyed) return;
				active = g.InScene && g.activeInHierarchy;
			}
			if (active && b.enabledField && !b.isOn)
			{
				b.isOn = true;
				Messages.Call(b, "OnEnable", null, false);
			}
			else if ((!active || !b.enabledField) && b.isOn)
			{
				b.isOn = false;
				Messages.Call(b, "OnDisable", null, false);
			}
			if (!active && b is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)b);
		}

		internal static void RefreshTree(GameObject g)
		{
			if (Engine.building || g.destroyed) return;
			foreach (Component c in g.components.ToArray())
				if (c is Behaviour) Refresh((Behaviour)c);
			foreach (Transform child in g.transform.children.ToArray())
				RefreshTree(child.go);
		}
	}
}
