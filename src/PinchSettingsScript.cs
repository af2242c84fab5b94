/*
 * A click freezes game time and opens the pinch settings menu.
 */
using UnityEngine;

[RequireComponent (typeof (UIButton))]
public class PinchSettingsScript : MonoBehaviour 
{
	
	void OnClick()
	{
		Time.timeScale = 0;
		LevelManager.Instance.Menus.ShowLevelPinchSettingsMenu();
	}
	
}
