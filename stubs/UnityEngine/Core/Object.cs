/* Stand-in for UnityEngine.Object (not the real engine): names, instance ids, the engine's "fake null"
   (destroyed objects and components never attached to a GameObject equal null), Destroy, Instantiate
   (a deep copy of the whole hierarchy, see Cloner.cs) and DontDestroyOnLoad. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal int instanceId;
		internal bool destroyed;
		internal string objName = "";

		public Object()
		{
			instanceId = nextId++;
		}

		internal static int NewId()
		{
			return nextId++;
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objName; }
		internal virtual void SetName(string value) { objName = value; }

		public int GetInstanceID()
		{
			return instanceId;
		}

		/// Alive: not destroyed and, for a component, attached to a GameObject.
		internal virtual bool IsAlive()
		{
			return !destroyed;
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || !o.IsAlive();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null), bn = ReferenceEquals(b, null);
			if (an && bn) return true;
			if (bn) return !a.IsAlive();
			if (an) return !b.IsAlive();
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other is null) return !IsAlive();
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		public override string ToString()
		{
			if (!IsAlive()) return "null";
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj, true);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			// This stub marks the root of whatever object it is given, unlike Unity, which only
			// honours root GameObjects (or components on them) and logs a warning otherwise.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, true, position, rotation);
		}
	}
}
