/*
 * Plays the UI select sound on an NGUI button click; subclasses call this before their own click
 * action.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class ClickableWithSoundButton : MonoBehaviour 
{
	protected void OnClick()
	{	
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.UI_SELECT);
	}
}
