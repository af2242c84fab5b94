/* Stand-in for UnityEngine.Component and Behaviour (not the real engine): a part attached to a GameObject,
   with the GetComponent family, tags, SendMessage and the old shortcut properties (renderer, rigidbody2D...). */
using System;

namespace UnityEngine
{
	/// <summary>
	/// Every member forwards to the owning GameObject in go, so a component whose go is unset
	/// throws on transform, tag and the GetComponent calls; only the name falls back to objName.
	/// Changing Behaviour.enabled runs Lifecycle.Refresh at once when the component is alive, which
	/// can fire OnEnable or OnDisable.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		internal override bool IsAlive()
		{
			return !destroyed && !ReferenceEquals(go, null) && !go.destroyed;
		}

		internal override string GetName() { return ReferenceEquals(go, null) ? objName : go.name; }
		internal override void SetName(string value) { if (ReferenceEquals(go, null)) objName = value; else go.name = value; }

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public bool CompareTag(string t) { return go.CompareTag(t); }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		// Unity 4 shortcut properties
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider collider { get { return go.collider; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		// lifecycle state (reset on copies)
		internal bool awoken, isOn, started;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (IsAlive()) Lifecycle.Refresh(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return IsAlive() && enabledField && go.activeInHierarchy; }
		}
	}
}
