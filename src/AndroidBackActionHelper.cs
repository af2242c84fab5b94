/*
 * Handles the Android back key each frame by scene index: pause inside a level, go home from the
 * menu, quit from the home scene.
 */
using UnityEngine;

public class AndroidBackActionHelper : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android &&  Input.GetKeyDown(KeyCode.Escape))
        {
             int loadedLevel = Application.loadedLevel;

            // Indices above the menu scene count as playable levels.
            if(loadedLevel>GameConstants.LEVEL_MENU){
                LevelManager.Instance.PauseGame();
            }
            else if(loadedLevel==GameConstants.LEVEL_MENU){
            	LevelManager.Instance.GoHome();
            }
            else if(loadedLevel==GameConstants.LEVEL_HOME){
            	Application.Quit();
            }
        }
	}
}
