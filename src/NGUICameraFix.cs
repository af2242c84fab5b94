/*
 * Shrinks and centres this camera's viewport to a 16:9 area, comparing it with the aspect of the
 * last entry in Screen.resolutions.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NGUICameraFix : MonoBehaviour {
	private Resolution[] resolutions;
		
	// Use this for initialization
	void Awake () {
		
			FitViewportToTargetAspect();
			
		
		
	}
	
	void FitViewportToTargetAspect()
	{
		resolutions = Screen.resolutions;

		float targetAspect = 1.777777777777778f;
		float defaultAspect = (float) resolutions[resolutions.Length -1].width / resolutions[resolutions.Length -1].height;
		
		float heightDiff = defaultAspect / targetAspect;
		
		Camera cam = transform.camera;
		Debug.Log(cam.name);
		// A narrower display letterboxes: 16:10 gives 1.6 / 1.778 = 0.9, so height 0.9 with y
		// 0.05.
		if(heightDiff < 1f)
		{
			// scale height
			Rect r = cam.rect;
			
			r.width = 1f;
			r.height = heightDiff;
			r.x = 0f;
			r.y = ((1f - heightDiff) / 2f);
			
			cam.rect = r;
		}
		else
		{
			// A wider display pillarboxes with width as the inverse ratio.
			float widthDiff = 1f / heightDiff;
			
			Rect r = cam.rect;
			
			r.width = widthDiff;
			r.height = 1f;
			r.x = ((1f - widthDiff) / 2f);
			r.y = 0f;
			
			cam.rect = r;
		}
	}
}
