/*
 * Each frame copies the SpriteRenderer's current sprite into the UI2DSprite, so a Unity sprite
 * animation drives the NGUI widget.
 */
using UnityEngine;




public class NGuiUnity2dAnimEnabler : MonoBehaviour
{
	SpriteRenderer mUnitySprite;
	UI2DSprite mNguiSprite;

	void Start ()
	{
		mUnitySprite = GetComponent<SpriteRenderer>();
		mNguiSprite = GetComponent<UI2DSprite>(); 
	}


	void Update()
	{
		mNguiSprite.nextSprite = mUnitySprite.sprite;
	}
}
