using UnityEngine;

public class GlobalTransform : MonoBehaviour {

	
	// Use this for initialization
	void Awake () {
		print("GlobalTransform");
		
		// One instance survives scene loads and reports for the run; the copy a later scene brings
		// goes away without reporting anything.
		if(instance != null)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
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
	static GlobalTransform instance = null;

	void OnLevelWasLoaded(int levelNumber)
	{
		if(instance != this)
		{
			return;
		}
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
		if(instance != this)
		{
			return;
		}
		GameStatsManager.Instance.ExitApplicationEvent();
	}
}
