/*
 * Computes once the screen size in NGUI units, scaling pixels by the root's activeHeight over the
 * screen height. Example: activeHeight 640 on a 1280x720 screen gives a ratio of 0.889, so the
 * size becomes 1138 by 640.
 */
using UnityEngine;

public class NGUIDisplayBounds : MonoBehaviour 
{
	public static float width = 0;
	public static float height = 0;
	
	public static void CalculateSize()
	{
		if (NGUIDisplayBounds.width != 0)
			return;
		UIRoot root = NGUITools.FindInParents<UIRoot>(GameObject.Find("RootUI"));

		var ratio = (float)root.activeHeight / Screen.height;
		NGUIDisplayBounds.width = Mathf.Ceil(Screen.width * ratio);
		NGUIDisplayBounds.height = Mathf.Ceil(Screen.height * ratio);
	}
}
