/* Part of the UnityEngine stand-in (not the real engine): Instantiate. Copies a GameObject's whole hierarchy
   with every component and every field (private and inherited); references to engine objects inside the
   copied hierarchy point at the copies. Arrays, List/Dictionary/Queue/HashSet/Stack and [Serializable] plain
   classes are copied too; delegates aimed at copied objects are re-aimed; anything else is shared. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> plainStruct = new Dictionary<Type, bool>();

		/// <summary>
		/// Unity's Instantiate carries over only serialized fields (public or [SerializeField], of
		/// serializable types), and the clone's other fields start from the type's field
		/// initializers. Here every field is copied, including private, non-serializable,
		/// dictionary and delegate fields. No constructor or field initializer runs on the clone,
		/// because it is made with GetUninitializedObject.
		/// </summary>
		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject srcRoot = original as GameObject;
			if (srcRoot is null && original is Component) srcRoot = ((Component)original).go;
			if (srcRoot is null)
			{
				Object asset = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
				map[original] = asset;
				CopyFields(original, asset, map);
				asset.instanceId = Object.NewId();
				asset.destroyed = false;
				asset.objName = original.name + "(Clone)";
				return asset;
			}

			List<GameObject> gos = new List<GameObject>();
			Gather(srcRoot, gos);
			foreach (GameObject g in gos)
			{
				map[g] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
				foreach (Component c in g.components)
					map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
			}
			foreach (GameObject g in gos)
			{
				CopyFields(g, map[g], map);
				foreach (Component c in g.components) CopyFields(c, map[c], map);
			}
			foreach (GameObject g in gos)
			{
				GameObject copy = (GameObject)map[g];
				copy.instanceId = Object.NewId();
				copy.isPrefab = false;
				copy.keepOnLoad = false;
				foreach (Component c in copy.components)
				{
					c.instanceId = Object.NewId();
					Behaviour b = c as Behaviour;
					if (b is not null) b.awoken = b.isOn = b.started = false;
				}
				Engine.Register(copy);
			}

			GameObject root = (GameObject)map[srcRoot];
			Transform rt = root.transform;
			Transform st = srcRoot.transform;
			root.objName = srcRoot.objName + "(Clone)";
			rt.parentField = null;
			if (place)
			{
				rt.localPos = position;
				rt.localRot = rotation;
			}
			else
			{
				rt.localPos = st.position;
				rt.localRot = st.rotation;
			}
			rt.localScl = st.localScale;
			Lifecycle.RefreshTree(root);
			return (Object)map[original];
		}

		static void Gather(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform child in g.transform.children) Gather(child.go, list);
		}

		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t is not null && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		/// True if a struct holds no references (so a plain copy is a full copy).
		static bool IsPlainStruct(Type t)
		{
			bool plain;
			if (plainStruct.TryGetValue(t, out plain)) return plain;
			plainStruct[t] = true; // guards recursion
			plain = true;
			foreach (FieldInfo f in Fields(t))
			{
				Type ft = f.FieldType;
				if (ft.IsPrimitive || ft.IsEnum || ft.IsPointer) continue;
				if (!ft.IsValueType || !IsPlainStruct(ft)) { plain = false; break; }
			}
			plainStruct[t] = plain;
			return plain;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v is null) return null;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Type || v is MemberInfo) return v;
			if (t.IsValueType)
			{
				if (IsPlainStruct(t)) return v;
				CopyFields(v, v, map); // v is a fresh box
				return v;
			}
			object done;
			if (map.TryGetValue(v, out done)) return done;
			if (v is Object) return v; // outside the copied hierarchy: keep
			if (v is Delegate) return Rebind((Delegate)v, map);
			if (v is Array)
			{
				Array a = (Array)v;
				Array copy = (Array)a.Clone();
				map[v] = copy;
				Type et = t.GetElementType();
				if (a.Rank == 1 && !et.IsPrimitive && !et.IsEnum && et != typeof(string))
					for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.Assembly == typeof(object).Assembly || t.Assembly == typeof(Queue<>).Assembly)
				return CopyCollection(v, t, map);
			if (!t.IsSerializable) return v;
			object o = RuntimeHelpers.GetUninitializedObject(t);
			map[v] = o;
			CopyFields(v, o, map);
			return o;
		}

		static object CopyCollection(object v, Type t, Dictionary<object, object> map)
		{
			if (v is IDictionary && t.GetConstructor(Type.EmptyTypes) is not null)
			{
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				map[v] = d;
				foreach (DictionaryEntry e in (IDictionary)v) d[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return d;
			}
			if (v is IList && t.GetConstructor(Type.EmptyTypes) is not null)
			{
				IList l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (object e in (IList)v) l.Add(CopyValue(e, map));
				return l;
			}
			if (t.IsGenericType && t.GetGenericArguments().Length == 1)
			{
				// Queue<T>, Stack<T>, HashSet<T>...: rebuild from a copied list of the items
				Type item = t.GetGenericArguments()[0];
				Type enumerable = typeof(IEnumerable<>).MakeGenericType(item);
				ConstructorInfo ctor = t.GetConstructor(new Type[] { enumerable });
				if (ctor is not null && v is IEnumerable)
				{
					IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
					foreach (object e in (IEnumerable)v) items.Add(CopyValue(e, map));
					if (t.GetGenericTypeDefinition() == typeof(Stack<>))
					{
						object[] arr = new object[items.Count];
						items.CopyTo(arr, 0);
						items.Clear();
						for (int i = arr.Length - 1; i >= 0; i--) items.Add(arr[i]);
					}
					object c = ctor.Invoke(new object[] { items });
					map[v] = c;
					return c;
				}
			}
			return v;
		}

		static object Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				Delegate p = part;
				object target;
				if (part.Target is not null && map.TryGetValue(part.Target, out target))
					p = Delegate.CreateDelegate(part.GetType(), target, part.Method);
				result = Delegate.Combine(result, p);
			}
			map[d] = result;
			return result;
		}
	}
}
