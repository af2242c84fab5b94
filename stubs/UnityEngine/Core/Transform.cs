/* Stand-in for UnityEngine.Transform (not the real engine): local position/rotation/scale under a parent,
   world values computed through the parent chain, children (enumerable), Find by name or path. */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only local values are stored; world position, rotation and lossy scale are recomputed on
	/// each read by walking up the parents, with scale multiplied per axis. SetParent does nothing
	/// when the new parent is this transform or one of its descendants, keeps world values unless
	/// told otherwise, then refreshes the lifecycle of the moved tree, which can fire Awake,
	/// OnEnable or OnDisable.
	/// </summary>
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 localEulerAngles
		{
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentField is null ? localPos : parentField.TransformPoint(localPos); }
			set { localPos = parentField is null ? value : parentField.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentField is null ? localRot : parentField.rotation * localRot; }
			set { localRot = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentField is null ? localScl : Vector3.Scale(parentField.lossyScale, localScl); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = FromTo(Vector3.right, value); } }

		/// <summary>
		/// When from and to are opposite the cross product is zero, so a fallback axis is used:
		/// setting right to (-1, 0, 0) gives angle 180 about forward.
		/// </summary>
		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			to = to.normalized;
			Vector3 axis = Vector3.Cross(from, to);
			float angle = Vector3.Angle(from, to);
			if (axis.sqrMagnitude < 1e-12f) axis = Math.Abs(from.z) < 0.9f ? Vector3.forward : Vector3.up;
			return Quaternion.AngleAxis(angle, axis.normalized);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 x = localPos + localRot * Vector3.Scale(localScl, p);
			return parentField is null ? x : parentField.TransformPoint(x);
		}

		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 x = parentField is null ? w : parentField.InverseTransformPoint(w);
			Vector3 v = Quaternion.Inverse(localRot) * (x - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }

		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public void Translate(Vector3 v, Space space)
		{
			position = position + (space == Space.Self ? rotation * v : v);
		}

		// ---- hierarchy ----

		public Transform parent
		{
			get { return parentField; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentField) return;
			for (Transform a = p; a is not null; a = a.parentField)
				if (a == this) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentField is not null) parentField.children.Remove(this);
			parentField = p;
			if (p is not null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (!go.destroyed) Lifecycle.RefreshTree(go);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentField is not null) t = t.parentField;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.go.objName == part) { found = c; break; }
				if (found is null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
