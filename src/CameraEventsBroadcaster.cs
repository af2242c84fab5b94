/*
 * Relays each pre-render of this camera, in edit mode too, to subscribers of a static event.
 */
using UnityEngine;

[RequireComponent (typeof (Camera))]
[ExecuteInEditMode]
public class CameraEventsBroadcaster : MonoBehaviour {
	
	public delegate void preRenderDelegate();
	public static event preRenderDelegate onPreRender;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnPreRender() {
		if (onPreRender != null)
			onPreRender();
	}
}
