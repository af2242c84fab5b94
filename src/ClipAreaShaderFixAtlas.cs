/*
 * Before each camera render, copies the sprite's horizontal span within its atlas texture, as
 * fractions of texture width, into the UI sprite's material.
 */
using UnityEngine;

public class ClipAreaShaderFixAtlas : MonoBehaviour {
	UI2DSprite sprite;
	/// <summary>
	/// The sprite renderer.
	/// </summary>
	SpriteRenderer sr;
		
	// Use this for initialization
	void Start () {
		sprite = GetComponent<UI2DSprite>();
		sr = GetComponent <SpriteRenderer>();
		
		CameraEventsBroadcaster.onPreRender +=  FixRect;
	}
	
	void  FixRect ()
	{
		// For example, a rect from x 128 to 256 in a 512-wide texture gives 0.25 and 0.5.
		sprite.material.SetFloat("_MinX", sr.sprite.rect.xMin / sr.sprite.texture.width);
		sprite.material.SetFloat("_MaxX", sr.sprite.rect.xMax / sr.sprite.texture.width);
	}
	
	void OnDestroy()
	{
		CameraEventsBroadcaster.onPreRender -=  FixRect;
	}
}
