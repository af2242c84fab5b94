using UnityEngine;

public class AndroidBackActionHelper : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so the action repeats while it is down.
		if(Application.platform == RuntimePlatform.Android &&  Input.GetKey(KeyCode.Escape))
        {
             int levelToSearch = Application.loadedLevel;

            // Literal 2 is used here, while the other branches compare against named level
            // constants.
            if(levelToSearch>2){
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
