using UnityEngine;

public class AndroidBackActionHelper : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so the action repeats while it is down.
		if(Application.platform == RuntimePlatform.Android &&  Input.GetKey(KeyCode.Escape))
        {
             int levelToSearch = Application.loadedLevel;

            if(levelToSearch>GameConstants.LEVEL_MENU){
                LevelManager.Instance.PauseGame();
            }
            else if(levelToSearch==GameConstants.LEVEL_MENU){
            	LevelManager.Instance.GoHome();
            }
            else if(levelToSearch==GameConstants.LEVEL_HOME){
            	Application.Quit();
            }
        }
	}
}
