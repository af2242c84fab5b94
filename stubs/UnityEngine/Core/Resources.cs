/* Stand-in for UnityEngine.Resources and TextAsset (not the real engine). Load(path) gives, in order: a file
   Resources/<path>.<any extension> next to the program as a TextAsset; an object the host registered for the
   path (Engine.NewPrefab / Engine.RegisterResource); else a blank placeholder for missing art (a blank
   Texture2D for texture requests, otherwise an empty prefab GameObject), cached per path. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data;

		public TextAsset() { data = new byte[0]; }

		public TextAsset(string text)
		{
			data = Encoding.UTF8.GetBytes(text ?? "");
		}

		internal TextAsset(string name, byte[] bytes)
		{
			objName = name;
			data = bytes;
		}

		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			if (type == null) type = typeof(Object);
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				TextAsset file = LoadFile(path);
				if (file != null) return file;
			}
			Object obj;
			if (registered.TryGetValue(path, out obj) && obj != null && type.IsInstanceOfType(obj)) return obj;
			bool texture = typeof(Texture).IsAssignableFrom(type) && type != typeof(Object);
			string key = (texture ? "tex:" : "obj:") + path;
			if (!placeholders.TryGetValue(key, out obj) || obj == null)
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (texture)
				{
					obj = new Texture2D(1, 1);
					obj.name = name;
				}
				else if (type.IsAssignableFrom(typeof(GameObject)))
				{
					obj = Engine.NewPrefab(null, name);
				}
				else return null;
				placeholders[key] = obj;
			}
			return type.IsInstanceOfType(obj) ? obj : null;
		}

		static TextAsset LoadFile(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name)
					return new TextAsset(name, File.ReadAllBytes(f));
			return null;
		}
	}
}
