using UnityEngine;

public class AndroidBackActionHelper : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android &&  Input.GetKeyDown(KeyCode.Escape))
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
