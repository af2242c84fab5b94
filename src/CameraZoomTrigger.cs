/*
 * Once anything enters its 2D trigger, every frame eases the main camera's orthographic size
 * toward MaxZoom for ZoomIn or MinZoom for ZoomOut.
 */
using UnityEngine;

public class CameraZoomTrigger : MonoBehaviour {
	public enum ZoomType {ZoomIn = 1, ZoomOut = -1}
	public ZoomType ZoomTypeValue = ZoomType.ZoomIn;	
	private float ZoomValue = 5; //how many units to zoom
	private float ZoomSmooth = 1; // speed of zoom
	
	public float MaxZoom = 15f;
	public float MinZoom = 5f;
	private Camera mainCamera;
	private bool EffectTaken;
	
	void Awake()
	{
		mainCamera = Camera.main;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// The flag is never cleared, so the zoom keeps running after the collider leaves.
		if(!EffectTaken)
		{
			EffectTaken = true;	
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(EffectTaken)
		{
			if(ZoomTypeValue == ZoomType.ZoomIn)
			{
				// Lerp closes a share of the gap each frame: size 5, target 15, deltaTime 0.02
				// gives 5.2.
				float newOrthographicSize = Mathf.Lerp(mainCamera.orthographicSize, MaxZoom, ZoomSmooth * Time.deltaTime);
				mainCamera.orthographicSize = newOrthographicSize;
			}
			else if(ZoomTypeValue == ZoomType.ZoomOut)
			{
				float newOrthographicSize = Mathf.Lerp(mainCamera.orthographicSize, MinZoom, ZoomSmooth * Time.deltaTime);
				mainCamera.orthographicSize = newOrthographicSize;
			}	
		}
	}
}
