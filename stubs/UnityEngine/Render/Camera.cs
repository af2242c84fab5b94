/*
 * Stand-ins for UnityEngine's Camera and GeometryUtility (not the real library). A camera here
 * looks along +z from its transform.position (its rotation is ignored); it fills Camera.rect of
 * the Screen. Perspective cameras use fieldOfView (vertical, degrees), orthographic ones use
 * orthographicSize (half the view height). Nothing is drawn.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0.019607844f);
		float m_Aspect = -1f;

		/// The first active, enabled camera whose object is tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.LiveComponents<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera c in Engine.LiveComponents<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy)
						list.Add(c);
				return list.ToArray();
			}
		}
		public static int allCamerasCount { get { return allCameras.Length; } }

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		public Rect pixelRect
		{
			get { return new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); }
		}
		/// Width over height of the view; pixelWidth / pixelHeight unless set.
		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}
		public void ResetAspect() { m_Aspect = -1f; }

		/// Half the view height at distance z in front of the camera.
		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// x, y in 0..1 across the view; z = distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float h = HalfHeight(d.z);
			float w = h * aspect;
			return new Vector3(0.5f + d.x / (2f * w), 0.5f + d.y / (2f * h), d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			float w = h * aspect;
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - 0.5f) * 2f * w, p.y + (position.y - 0.5f) * 2f * h, p.z + position.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		/// The six planes (left, right, bottom, top, near, far) with normals pointing into the view.
		internal Plane[] FrustumPlanes()
		{
			Vector3 p = transform.position;
			Plane[] planes = new Plane[6];
			if (orthographic)
			{
				float h = orthographicSize, w = h * aspect;
				planes[0] = new Plane(Vector3.right, p - new Vector3(w, 0f, 0f));
				planes[1] = new Plane(Vector3.left, p + new Vector3(w, 0f, 0f));
				planes[2] = new Plane(Vector3.up, p - new Vector3(0f, h, 0f));
				planes[3] = new Plane(Vector3.down, p + new Vector3(0f, h, 0f));
			}
			else
			{
				// Slopes of the side planes: half height and half width at distance 1.
				float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), w = h * aspect;
				planes[0] = new Plane(new Vector3(1f, 0f, w), p);
				planes[1] = new Plane(new Vector3(-1f, 0f, w), p);
				planes[2] = new Plane(new Vector3(0f, 1f, h), p);
				planes[3] = new Plane(new Vector3(0f, -1f, h), p);
			}
			planes[4] = new Plane(Vector3.forward, p + new Vector3(0f, 0f, nearClipPlane));
			planes[5] = new Plane(Vector3.back, p + new Vector3(0f, 0f, farClipPlane));
			return planes;
		}
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }

		/// False only when the box lies wholly behind one of the planes.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			Vector3 c = bounds.center, e = bounds.extents;
			foreach (Plane pl in planes)
			{
				Vector3 n = pl.normal;
				// The box corner furthest along the normal.
				Vector3 far = new Vector3(c.x + (n.x >= 0f ? e.x : -e.x), c.y + (n.y >= 0f ? e.y : -e.y), c.z + (n.z >= 0f ? e.z : -e.z));
				if (pl.GetDistanceToPoint(far) < 0f)
					return false;
			}
			return true;
		}
	}
}
