/* Stand-in for UnityEngine.GameObject (not the real engine): a named, tagged, activatable holder of
   components (the first one is its Transform). Find/FindWithTag search active scene objects only. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeField = true;
		internal bool isPrefab;     // set on a prefab root: it and its children are out of the scene
		internal bool keepOnLoad;   // DontDestroyOnLoad (on a root)
		string tagField = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			objName = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		public string tag
		{
			get { return tagField; }
			// Any string is accepted, and null or empty becomes "Untagged". Unity throws when a
			// tag is not defined in its tag list, both when setting it and in CompareTag.
			set { tagField = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool CompareTag(string t) { return tagField == t; }

		public bool activeSelf { get { return activeField; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t is not null; t = t.parentField)
					if (!t.go.activeField) return false;
				return true;
			}
		}

		/// In the scene: alive and not under a prefab root.
		internal bool InScene
		{
			get { return !destroyed && !transform.root.go.isPrefab; }
		}

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			activeField = value;
			if (!destroyed) Lifecycle.RefreshTree(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type r in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (r != null && GetComponent(r) == null && !r.IsAbstract) AddComponent(r);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.RegisterComponent(c);
			Behaviour b = c as Behaviour;
			if (b is not null) Lifecycle.Refresh(b);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			list.AddRange(g.GetComponents<T>());
			foreach (Transform child in g.transform.children.ToArray())
				Collect(child.go, includeInactive, list);
		}

		// ---- messages ----

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && c.IsAlive() && Messages.Has(c.GetType(), methodName))
				{
					received = true;
					Messages.Call(c, methodName, value, true);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			if (name is null) return null;
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject g in Engine.SceneObjects())
			{
				if (g.objName != first || !g.activeInHierarchy) continue;
				if (rooted && g.transform.parentField is not null) continue;
				if (slash < 0) return g;
				Transform t = g.transform.Find(path.Substring(slash + 1));
				if (t is not null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined simply matches nothing here, giving null. In Unity it throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Engine.SceneObjects())
				if (g.tagField == tag && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in Engine.SceneObjects())
				if (g.tagField == tag && g.activeInHierarchy) list.Add(g);
			return list.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			// Unity also adds a MeshFilter and picks the collider by shape: CapsuleCollider for
			// Capsule and Cylinder, MeshCollider for Plane and Quad. This stub gives Sphere a
			// SphereCollider and every other shape a BoxCollider.
			g.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) g.AddComponent<SphereCollider>();
			else g.AddComponent<BoxCollider>();
			return g;
		}

		// Unity 4 shortcut properties
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}
}
