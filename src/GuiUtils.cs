/*
 * Static GUI helpers: aspect-correct scaling of a GUITexture, and lookup of the first NGUI UIRoot.
 */
using UnityEngine;

public class GuiUtils : MonoBehaviour
{
	public static void ScaleGuiTextureComponent(GUITexture textureComponent, float percentToScaleWith)
	{
		// Example: a 200x100 texture at 0.5 on a 16:9 camera gives an x scale of 0.5·2/1.78 ≈
		// 0.56, which keeps the image's proportions.
		float imageAspect = (float)textureComponent.texture.width / textureComponent.texture.height;
		float cameraAspect = Camera.main.aspect;
		float scale = percentToScaleWith * imageAspect / cameraAspect;
		textureComponent.transform.localScale = new Vector3(scale, percentToScaleWith, 1f);
	}
	public static UIRoot GetUIRoot()
	{
		UIRoot theRoot = null;
		// Returns null when no UIRoot is registered.
		if (UIRoot.list.Count > 0)
		{
			theRoot = UIRoot.list[0];
		}
		return theRoot;
	}
}
