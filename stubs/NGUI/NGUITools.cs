/*
 * Stand-in for NGUI's helper classes NGUITools (activation, adding children, finding parents and
 * cameras) and NGUIMath (widget bounds). Not the real library: own code written from the callers
 * in src/.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	/// <summary>Activates or deactivates the object (its children follow through activeInHierarchy).</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Adds an empty child object under parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		Attach(go, parent);
		return go;
	}

	/// <summary>Instantiates the prefab under parent with an identity local transform, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		Attach(go, parent);
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		if (go == null || parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>The first T on the object or one of its parents, or null.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (Transform t = trans; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// The camera that draws the layer: Camera.main if its culling mask has the layer, else the first
	/// active enabled camera whose mask has it, else Camera.main.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int bit = 1 << layer;
		Camera main = Camera.main;
		if (main != null && (main.cullingMask & bit) != 0) return main;
		foreach (Camera cam in Engine.LiveComponents<Camera>())
		{
			if (cam.enabled && cam.gameObject.activeInHierarchy && (cam.cullingMask & bit) != 0)
				return cam;
		}
		return main;
	}
}

public static class NGUIMath
{
	/// <summary>
	/// Bounds, in the space of relativeTo, of the active enabled widgets on it and under it. Each widget
	/// is a width x height box centred on its object. Empty bounds at the origin when there is none.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo)
	{
		List<UIWidget> widgets = new List<UIWidget>();
		Collect(relativeTo, widgets);

		bool any = false;
		Bounds b = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in widgets)
		{
			if (!w.enabled || !w.gameObject.activeInHierarchy) continue;
			float hw = w.width * 0.5f;
			float hh = w.height * 0.5f;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? -hw : hw, (i & 2) == 0 ? -hh : hh, 0f);
				Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any)
				{
					b = new Bounds(p, Vector3.zero);
					any = true;
				}
				else b.Encapsulate(p);
			}
		}
		return b;
	}

	static void Collect(Transform t, List<UIWidget> widgets)
	{
		if (t == null) return;
		foreach (UIWidget w in t.GetComponents<UIWidget>()) widgets.Add(w);
		for (int i = 0; i < t.childCount; ++i) Collect(t.GetChild(i), widgets);
	}
}
