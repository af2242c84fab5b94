using UnityEngine;

public class GlobalTransform : MonoBehaviour {

	
	// Use this for initialization
	void Awake () {
		print("GlobalTransform");
		
		// Survives scene loads, so a copy in each loaded scene would add more instances.
		DontDestroyOnLoad(gameObject);
		// Static flag makes stats setup and the open-game event happen once per run, even if more
		// instances wake.
		if(!initialized)
		{
			initialized = true;
			GameStatsManager.Instance.InstallAndSetupStats(transform);
			GameStatsManager.Instance.OpenGameEvent();
		}
        
	}
	
	static bool initialized = false;

	void OnLevelWasLoaded(int levelNumber)
	{
		// Reports the scene that just finished loading as a page view.
		GameStatsManager.Instance.OpenPageEvent(Application.loadedLevelName);
		
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnApplicationQuit()
	{
		GameStatsManager.Instance.ExitApplicationEvent();
	}
}
