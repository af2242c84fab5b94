/*
 * Shows whether music is on by swapping the button's sprites. When music is off, the normal and
 * hover sprites both use the pressed sprite; when it is on, both restore the original normal
 * sprite.
 */
using UnityEngine;

public class SoundButtonScript : MonoBehaviour {

	UIButton button;
	string normalSprite = null;

	void Awake() 
	{
		button = transform.GetComponent<UIButton>();
		ApplyButtonSprites();
	}
	
	public void ApplyButtonSprites()
	{
		if(button == null)
		{
			return;
		}
		// The original sprite is captured only on the first call, so it survives later swaps.
		if(normalSprite == null)
		{
			normalSprite = button.normalSprite;
		}
		bool isPlayMusic = PersistanceManager.Instance.IsPlayMusic();
		if(isPlayMusic == false)
		{
			button.normalSprite = button.pressedSprite;
			button.hoverSprite = button.pressedSprite;
		}
		else
		{
			button.normalSprite = normalSprite;
			button.hoverSprite = normalSprite;
		}
	}
}
