/*
 * Stand-ins for UnityEngine's Renderer, SpriteRenderer, MeshRenderer and ParticleSystemRenderer
 * (not the real library). Nothing is drawn: a renderer has bounds (centred on the object, sized by
 * its lossy scale times the sprite size, or 1x1x1 for non-sprite renderers), sorting settings, a
 * material, and isVisible = it has something to draw and its bounds meet Camera.main's view.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public int sortingLayerID;
		public bool castShadows;
		public bool receiveShadows;
		Material m_Material;

		// Sorting layer names by id; "Default" is 0 and new names are added as they are used.
		static readonly List<string> s_SortingLayers = new List<string> { "Default" };

		public string sortingLayerName
		{
			get { return sortingLayerID >= 0 && sortingLayerID < s_SortingLayers.Count ? s_SortingLayers[sortingLayerID] : ""; }
			set
			{
				int id = s_SortingLayers.IndexOf(value ?? "");
				if (id < 0)
				{
					s_SortingLayers.Add(value ?? "");
					id = s_SortingLayers.Count - 1;
				}
				sortingLayerID = id;
			}
		}

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material((Shader)null);
				return m_Material;
			}
			set { m_Material = value; }
		}

		/// Size of the drawn thing before the object's scale.
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, LocalSize);
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public bool isVisible
		{
			get
			{
				// A sprite renderer without a sprite draws nothing, so it is never visible.
				if (!enabled || !gameObject.activeInHierarchy || LocalSize == Vector3.zero)
					return false;
				Camera cam = Camera.main;
				return cam != null && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(cam), bounds);
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;

		internal override Vector3 LocalSize { get { return sprite != null ? sprite.bounds.size : Vector3.zero; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
	}
}
