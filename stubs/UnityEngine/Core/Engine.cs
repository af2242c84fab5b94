/* Part of the UnityEngine stand-in (not the real engine): the player loop the host drives. Holds every
   GameObject and component, runs one frame per Step() in the engine's order, performs deferred Destroy and
   scene loads (scenes are built by code the host registers), and keeps prefabs/resources out of the scene. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameLength = 1f / 60f;
		public static bool QuitRequested;

		static List<GameObject> objects = new List<GameObject>();
		static List<Component> comps = new List<Component>();
		static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static List<Action> nextFrame = new List<Action>();
		internal static AsyncOperation pendingLoad;
		internal static bool building;

		static float fixedAccum;

		internal static void Register(GameObject g)
		{
			objects.Add(g);
			comps.AddRange(g.components);
		}

		internal static void RegisterComponent(Component c)
		{
			comps.Add(c);
		}

		// ---- scenes ----

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		internal static int LevelCount
		{
			get
			{
				int n = 0;
				foreach (int i in scenes.Keys) n = Math.Max(n, i + 1);
				return n;
			}
		}

		internal static int SceneIndex(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in scenes)
				if (s.Value.Key == name) return s.Key;
			return -1;
		}

		internal static AsyncOperation RequestLoad(int index)
		{
			AsyncOperation op = new AsyncOperation();
			op.level = index;
			if (!scenes.ContainsKey(index))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				op.done = true;
				return op;
			}
			pendingLoad = op;
			return op;
		}

		/// Clears the scene (all but DontDestroyOnLoad objects) and builds scene `index` now.
		public static void LoadScene(int index)
		{
			DoLoad(index, false);
		}

		static void DoLoad(int index, bool levelWasLoaded)
		{
			KeyValuePair<string, Action> scene;
			if (!scenes.TryGetValue(index, out scene))
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in SceneObjects())
				if (g.transform.parentField is null && !g.keepOnLoad && !g.destroyed) DestroyNow(g, true);
			Application.loadedLevel = index;
			Application.loadedLevelName = scene.Key;
			building = true;
			try
			{
				scene.Value();
			}
			catch (Exception e)
			{
				Messages.Report(e);
			}
			finally
			{
				building = false;
			}
			foreach (GameObject g in SceneObjects())
				if (g.transform.parentField is null) Lifecycle.RefreshTree(g);
			if (levelWasLoaded)
				foreach (MonoBehaviour mb in LiveComponents<MonoBehaviour>())
					if (mb.IsAlive() && Messages.Has(mb.GetType(), "OnLevelWasLoaded"))
						Messages.Call(mb, "OnLevelWasLoaded", index, true);
		}

		// ---- prefabs and resources ----

		/// A GameObject kept out of the scene (no messages run on it or its children); Resources.Load(path) finds it.
		public static GameObject NewPrefab(string resourcePath, string name)
		{
			GameObject g = new GameObject(name);
			g.isPrefab = true;
			if (resourcePath is not null) Resources.registered[resourcePath] = g;
			return g;
		}

		public static void RegisterResource(string path, Object obj)
		{
			Resources.registered[path] = obj;
		}

		// ---- queries ----

		public static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in objects)
				if (g.InScene) list.Add(g);
			return list;
		}

		internal static IEnumerable<T> LiveComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in comps)
				if (c is T && c.IsAlive() && c.go.InScene) list.Add((T)c);
			return list;
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb is not null && mb.isOn && !mb.destroyed) list.Add(mb);
			}
			return list;
		}

		static void SendAll(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
				if (mb.isOn && mb.started && !mb.destroyed && Messages.Has(mb.GetType(), message))
					Messages.Call(mb, message, null, false);
		}

		// ---- the frame ----

		/// An answer that comes back from outside the game (a plug-in's dialog): it runs at the start of the next frame.
		internal static void NextFrame(Action answer)
		{
			nextFrame.Add(answer);
		}

		public static void Step()
		{
			Time.inFixed = false;
			List<Action> answers = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action answer in answers)
			{
				try
				{
					answer();
				}
				catch (Exception e)
				{
					Messages.Report(e);
				}
			}
			// Start, also for behaviours that appear during Start
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in Running())
				{
					if (mb.started || !mb.isOn || mb.destroyed) continue;
					mb.started = true;
					again = true;
					Messages.Call(mb, "Start", null, true);
				}
			}

			float dt = Time.deltaTime;
			fixedAccum += dt;
			// Unity caps the fixed steps in one frame through Time.maximumDeltaTime. This loop has
			// no cap, so a long deltaTime runs every FixedUpdate step that fits, and a
			// fixedDeltaTime of zero or less runs none.
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6f && Time.fixedDeltaTime > 0f)
			{
				fixedAccum -= Time.fixedDeltaTime;
				Time.inFixed = true;
				SendAll(Running(), "FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				Coroutines.ResumeFixed();
				Time.inFixed = false;
			}

			SendAll(Running(), "Update");
			Coroutines.RunInvokes();
			Coroutines.ResumeAfterUpdate();
			Animator.StepAll(dt);
			SendAll(Running(), "LateUpdate");
			foreach (MonoBehaviour mb in Running())
			{
				Camera cam = mb.go.GetComponent<Camera>();
				if (cam is not null && cam.enabled && mb.isOn && Messages.Has(mb.GetType(), "OnPreRender"))
					Messages.Call(mb, "OnPreRender", null, false);
			}
			// Unity calls OnGUI at least twice a frame (a layout and a repaint event, plus one for
			// each input event). Here it runs once per frame.
			SendAll(Running(), "OnGUI");
			GUI.EndPass();
			Coroutines.ResumeEndOfFrame();

			// Unity destroys objects after the Update loop and before rendering. Here due objects
			// go only after OnGUI and the end-of-frame coroutines. The deadline is Time.time plus
			// this frame's deltaTime, so a Destroy delay that runs out before the next frame
			// begins is carried out now.
			RunDestroys(Time.time + dt);
			if (pendingLoad is not null && pendingLoad.allowSceneActivation)
			{
				AsyncOperation op = pendingLoad;
				pendingLoad = null;
				DoLoad(op.level, true);
				op.done = true;
			}
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
			Input.EndFrame();
			Time.frameCount++;
			Time.frameTime += dt;
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		public static void RunSeconds(float s)
		{
			float end = Time.time + s - 1e-5f;
			int guard = (int)Math.Ceiling(s / FrameLength) + 1;
			while (Time.time < end && guard-- > 0) Step();
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys(float now)
		{
			for (int round = 0; round < 10; round++)
			{
				List<Object> ready = new List<Object>();
				pendingDestroy.RemoveAll(p =>
				{
					if (p.Value > now + 1e-5f) return false;
					ready.Add(p.Key);
					return true;
				});
				if (ready.Count == 0) return;
				foreach (Object o in ready)
					if (!o.destroyed) DestroyNow(o, true);
			}
		}

		/// Destroys at once: OnDisable and OnDestroy (if messages), children and components too.
		internal static void DestroyNow(Object obj, bool messages)
		{
			GameObject g = obj as GameObject;
			Component comp = obj as Component;
			if (g is null && comp is null)
			{
				obj.destroyed = true;
				return;
			}
			// Destroying a Transform here destroys its whole GameObject. Unity refuses to destroy
			// a Transform component and logs an error instead.
			if (comp is Transform) g = comp.go;
			List<Component> dying = new List<Component>();
			List<GameObject> dyingObjects = new List<GameObject>();
			if (g is not null) Gather(g, dyingObjects, dying);
			else dying.Add(comp);
			if (messages)
			{
				foreach (Component c in dying)
				{
					Behaviour b = c as Behaviour;
					if (b is not null && b.isOn && !b.destroyed)
					{
						b.isOn = false;
						Messages.Call(b, "OnDisable", null, false);
					}
				}
				foreach (Component c in dying)
				{
					Behaviour b = c as Behaviour;
					if (b is not null && b.awoken && !b.destroyed) Messages.Call(b, "OnDestroy", null, false);
				}
			}
			foreach (Component c in dying)
			{
				c.destroyed = true;
				if (c is MonoBehaviour)
				{
					Coroutines.StopAll((MonoBehaviour)c);
					Coroutines.CancelInvoke((MonoBehaviour)c, null);
				}
			}
			foreach (GameObject d in dyingObjects) d.destroyed = true;
			if (g is not null)
			{
				Transform p = g.transform.parentField;
				if (p is not null) p.children.Remove(g.transform);
			}
			else if (!ReferenceEquals(comp.go, null)) comp.go.components.Remove(comp);
		}

		static void Gather(GameObject g, List<GameObject> gos, List<Component> cs)
		{
			if (g.destroyed) return;
			gos.Add(g);
			cs.AddRange(g.components);
			foreach (Transform child in g.transform.children) Gather(child.go, gos, cs);
		}

		// ---- host hooks ----

		/// Destroys every scene object (OnDisable, OnDestroy) and clears all run state; keeps scenes, prefabs, resources.
		public static void Reset()
		{
			foreach (GameObject g in SceneObjects()) if (!g.destroyed) DestroyNow(g, true);
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
			pendingDestroy.Clear();
			nextFrame.Clear();
			pendingLoad = null;
			Coroutines.Reset();
			Physics2D.Clear();
			Input.Reset();
			Time.Reset();
			fixedAccum = 0f;
			QuitRequested = false;
		}

		/// Ends the game: OnApplicationQuit to every live component, then PlayerPrefs.Save().
		public static void Quit()
		{
			foreach (MonoBehaviour mb in LiveComponents<MonoBehaviour>())
				if (mb.IsAlive() && Messages.Has(mb.GetType(), "OnApplicationQuit"))
					Messages.Call(mb, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}
	}
}
