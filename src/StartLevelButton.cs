/*
 * A click calls LevelManager's PauseGame.
 */
using UnityEngine;

[RequireComponent (typeof(UIImageButton)) ]
public class StartLevelButton : MonoBehaviour 
{
	void OnClick()
	{
		LevelManager.Instance.PauseGame();
	}
	
	
}
