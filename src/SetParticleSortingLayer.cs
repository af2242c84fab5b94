/*
 * Applies the sorting layer name and order set in the inspector to this object's particle renderer
 * at start.
 */
using UnityEngine;

public class SetParticleSortingLayer : MonoBehaviour
{
	public int sortingLayerOrder;
	public string sortingLayerName = "Default";

	void Start()
	{
		particleSystem.renderer.sortingLayerName = sortingLayerName;
		particleSystem.renderer.sortingOrder = sortingLayerOrder;
	}
}
