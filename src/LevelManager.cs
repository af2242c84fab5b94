/*
 * Coordinates the level being played through a static instance. It keeps a static game state whose
 * setter resets the menus whenever the state leaves IN_PROGRESS, and pause and resume go through
 * that setter. It loads the current Level from PersistanceManager on demand and stores per-level
 * progress in PlayerPrefs under prefix-plus-level-number keys. It finds the objects tagged
 * SpawnPool lazily and drives their EntitySpawner components. Scene loading first claims a life if
 * it can, and only loads when LivesController allows play; otherwise it shows the no-lives panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelManager : MonoBehaviour {
    public delegate void LevelPlayStartedDelegate();
    
    /// <summary>
    /// Static event raised by LevelPlayStarted. Subscribers get no arguments.
    /// </summary>
    public static event LevelPlayStartedDelegate LevelPlayStartedEvent;

    // Reference to all the waypoints on the level
     public WayPointsController wayPointCont;
    
       
    private static readonly LevelManager instance;
    
    // The current level that is being played
	private Level currentLevel;
	
	private MenusManager menusManager;
	
    /// <summary>
    /// Static, so every LevelManager component shares one game state.
    /// </summary>
    private static GameConstants.GameStates gameState;
    
    [System.NonSerialized]
    private GameObject livesNotificationsPrefab;
    [System.NonSerialized]
    private GameObject livesNotification;

    [System.NonSerialized]
    private GameObject spermBankDialogGameObjectPrefab;
    [System.NonSerialized]
    private GameObject spermBankDialogGameObject;

    private List<Transform> raceSpawnPoints = new List<Transform>();
    /// <summary>
    /// One list is reused by both query methods and cleared on each call. A list returned earlier
    /// is overwritten by the next query, so callers that keep the racers must copy them.
    /// </summary>
    private List<Transform> cashedTransformsList = new List<Transform>();
   
    private LevelManager()
    {

    }

	static LevelManager()
	{
		instance = new LevelManager();
    }
	
	
    public static LevelManager Instance
    {
        get { return instance; }

    }



	/// <summary>
	/// Setting any value other than IN_PROGRESS, such as PAUSED or LEVELING_UP, calls
	/// Menus.ResetMenus first, so Menus must be assigned before such a change.
	/// </summary>
	public GameConstants.GameStates CurrentGameState { 
		get { return gameState; }
		set { 
		   if (value != GameConstants.GameStates.IN_PROGRESS)
			{
				Menus.ResetMenus();
			}
			gameState = value; 
		}
		
	}

	
	// Use this for initialization
	void Start () {
		
		// Written straight to the field, which skips the setter and its menu reset.
		gameState = GameConstants.GameStates.IN_PROGRESS;
		
		if (instance != null)
		{
            Destroy(gameObject);
		}
		
		// Loads the level here only if the CurrentLevel getter has not already loaded it.
		if(currentLevel == null)
		{
			LoadLevel();
		}
       
       
   	}


#region SpawnPools

    private void fillSpawnItems()
    {
        GameObject[] spawnPools = GameObject.FindGameObjectsWithTag("SpawnPool");

        if (spawnPools != null && spawnPools.Length > 0)
        {
            for (int i = 0; i < spawnPools.Length; i++)
            {
                // Appends without clearing. The callers shown here only call this when the list is
                // empty, so no point is added twice.
                raceSpawnPoints.Add(spawnPools[i].transform);
            }
        }
    }

    public List<Transform> QueryRacers()
    {
        cashedTransformsList.Clear();

        // On a call with no cached spawn points, the points are only collected and an empty list
        // is returned; racers appear from the next call on.
        if (raceSpawnPoints.Count == 0)
        {
            fillSpawnItems();
            return cashedTransformsList;
        }

        EntitySpawner curSpawner = null;

        for (int i = 0; i < raceSpawnPoints.Count; i++)
        {
            curSpawner = raceSpawnPoints[i].gameObject.GetComponent<EntitySpawner>();
            // Every SpawnPool-tagged object must carry an EntitySpawner, or this lookup yields
            // null.
            cashedTransformsList.AddRange(curSpawner.RacingSperms);
        }

        return cashedTransformsList;
    }

    public List<Transform> QueryVisibleRacers()
    {
        cashedTransformsList.Clear();

        if (raceSpawnPoints.Count == 0)
        {
            fillSpawnItems();
            return cashedTransformsList;
        }

        EntitySpawner curSpawner = null;

        for (int i = 0; i < raceSpawnPoints.Count; i++)
        {
            curSpawner = raceSpawnPoints[i].gameObject.GetComponent<EntitySpawner>();
            cashedTransformsList.AddRange(curSpawner.VisibleRacingSperms);
        }

        return cashedTransformsList;
    }

    public void ClearSpawnPoints()
    {
        // Emptying the list makes the next spawn method search the scene for SpawnPool objects
        // again.
        raceSpawnPoints.Clear();
    }

    public void SuspendSpawnPools()
    {
        if (raceSpawnPoints.Count == 0)
        {
            fillSpawnItems();
        }

        for (int i = 0; i < raceSpawnPoints.Count; i++)
        {
            EntitySpawner spawner = raceSpawnPoints[i].GetComponent<EntitySpawner>();
            // Deactivates the whole spawner object. ActivateSpawnPools reverses this.
            spawner.gameObject.SetActive(false);
        }
    }

    public void SetSpawnPoolPhysics(bool keepEntitiesPhysics)
    {
        if (raceSpawnPoints.Count == 0)
        {
            fillSpawnItems();
        }

        for (int i = 0; i < raceSpawnPoints.Count; i++)
        {
            EntitySpawner spawner = raceSpawnPoints[i].GetComponent<EntitySpawner>();
			spawner.keepEntitiesPhysics = keepEntitiesPhysics;
        }
    }
    
    public void ActivateSpawnPools()
    {
        if (raceSpawnPoints.Count == 0)
        {
            fillSpawnItems();
        }

        for (int i = 0; i < raceSpawnPoints.Count; i++)
        {
            EntitySpawner spawner = raceSpawnPoints[i].gameObject.GetComponent<EntitySpawner>();
            spawner.gameObject.SetActive(true);
        }
    }

    public void EnableRacersCollisions()
    {
        if (raceSpawnPoints.Count == 0)
        {
            fillSpawnItems();
        }

        for (int i = 0; i < raceSpawnPoints.Count; i++)
        {
            EntitySpawner spawner = raceSpawnPoints[i].gameObject.GetComponent<EntitySpawner>();
            spawner.EnableRacersCollisions();
        }
    }

#endregion

#region Level & Persistence Methods
    public Level CurrentLevel
    {
        get
        {
            // Lazy load: the first read pulls the level from persistence, or creates one.
            if (currentLevel == null)
            {
                LoadLevel();
            }

            return currentLevel;
        }
    }
       
    void RegisterLevelEvents()
    {
        currentLevel.OnLevelFinished += new Level.LevelFinishedDelegate(CurrentLevelFinished);
    }
    
    public void RegisterLevelFinishedEvent(Level.LevelFinishedDelegate del)
    {
        // Uses the field rather than CurrentLevel, so the level must already be loaded before this
        // is called.
        currentLevel.OnLevelFinished+= del;
    }
    
    /// <summary>
    /// Event handler to recieve notifcation of current level finishing.
    /// </summary>
    public void CurrentLevelFinished(object sender, System.EventArgs args)
    {
       
    }
	
	public bool IsGameOver()
	{
		// Without a loaded level this reports false rather than loading one.
		if(currentLevel != null)
		{
			return currentLevel.IsGameOver();
		}
		
		return false;
	}
    
    /// <summary>
    /// Saves the state of the current level to persited location.
    /// </summary>
    public void SaveCurrentLevel()
    {
        PersistanceManager.Instance.SaveLevel(currentLevel, GameConstants.LATEST_LEVEL);
    }
    
    private void OnLevelWasLoaded()
	{
		
        // Unity calls this after a scene loads. IN_PROGRESS goes through the setter without
        // resetting the menus.
        CurrentGameState = GameConstants.GameStates.IN_PROGRESS;
	}

    public void LoadLevel()
    {
        currentLevel = PersistanceManager.Instance.LoadLatestLevel(GameConstants.LATEST_LEVEL);

        // If nothing is saved under LATEST_LEVEL, a fresh Level is created and saved at once, so
        // the next load finds it.
        if (currentLevel == null)
        {
            currentLevel = new Level();
            SaveCurrentLevel();
        }

        // The player's rank is reset to 0 on every load, saved or new.
        currentLevel.PlayerRank = 0;

        if (currentLevel.Sugars != null)
        {
            currentLevel.Sugars.LevelWasLoaded();
        }

        currentLevel.LevelWasLoadedFromPersistance();
    }

    /// <summary>
    /// Returns the user progress relative to particular level
    /// </summary>
    /// <param name="levelNumber">Level number.</param>
    public LevelMetaData GetLevelInformation(int levelNumber)
    {
        string levelAvailable = PlayerPrefs.GetString(GameConstants.LEVEL_META_DATA + levelNumber);

        // PlayerPrefs.GetString returns an empty string, not null, for a missing key.
        if (string.IsNullOrEmpty(levelAvailable))
        {
            return null;
        }
        else
        {
            string finished = PlayerPrefs.GetString(GameConstants.LEVEL_FINISHED_PREFEIX + levelNumber);
            bool levelFinished = false;

            // Only the exact string "true" counts as finished. The "false" written by
            // SetLevelInformationMetaData, or any other value, reads as not finished.
            if (finished == "true")
            {
                levelFinished = true;
            }

            // PlayerPrefs.GetInt gives 0 for a missing key, so a level with no stored stars
            // reports 0.
            int numberOfStars = PlayerPrefs.GetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + levelNumber);
            int highScore = PlayerPrefs.GetInt(GameConstants.LEVEL_HIGH_SCORE_PREFEIX + levelNumber);

            return new LevelMetaData() {levelPlayedAndFinished = levelFinished, numberOfStars = numberOfStars};
        }
    }
    
    /// <summary>
    /// Given a level this will store it's main properties in PlayerPrefs, making it easy to query levels later on.
    /// </summary>
    /// <param name="level">The Level object.</param>
    public void SetLevelInformationMetaData(Level level)
    {
        bool playedAndFinished = level.PlayedAndFinished;
        string playedAndFinishedString = "true";

        if (!playedAndFinished)
        {
            playedAndFinishedString = "false";
        }

        // Four keys are written per level, for example LEVEL_META_DATA + 3 for level 3. The
        // availability key is the one GetLevelInformation checks first, and the high score is
        // always written as 0.
        PlayerPrefs.SetString(GameConstants.LEVEL_META_DATA + level.LevelNumber, GameConstants.AVAILABLE);
        PlayerPrefs.SetString(GameConstants.LEVEL_FINISHED_PREFEIX + level.LevelNumber, playedAndFinishedString);
        PlayerPrefs.SetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + level.LevelNumber, level.NumberOfStars);
        PlayerPrefs.SetInt(GameConstants.LEVEL_HIGH_SCORE_PREFEIX + level.LevelNumber, 0);
    }

#endregion

#region Public Navigation Methods
    public void GoHome()
    {   
        Application.LoadLevel(GameConstants.LEVEL_HOME);
    }

    public bool LoadScene(int levelNumber)
    {
        // A life is claimed whenever one can be claimed, before CanPlay is checked and whether or
        // not the scene then loads.
        if (LivesController.Instance.CanClaimLife())
        {
            LivesController.Instance.ClaimLife();
        }

        if (LivesController.Instance.CanPlay())
        {
            Application.LoadLevel(levelNumber);
            // Stamps the current level with the requested scene index. The time scale is set to 1
            // so a paused time scale does not carry into the new scene.
            Instance.CurrentLevel.LevelNumber = levelNumber;

            Time.timeScale = 1;
            return true;
        }
        else
        {
            ShowNeedMoreLivesPanel();
            return false;
        }
    }

    public AsyncOperation LoadSceneAsync(int levelNumber)
    {
        if (LivesController.Instance.CanClaimLife())
        {
            LivesController.Instance.ClaimLife();
        }

        AsyncOperation asyncOp = null;

        if (LivesController.Instance.CanPlay())
        {
            // Without Unity Pro the scene loads synchronously and null is returned, the same
            // result as when there are not enough lives.
            if (GameConstants.IsUnityPro())
            {
                asyncOp = Application.LoadLevelAsync(levelNumber);
            }
            else
            {
                Application.LoadLevel(levelNumber);
            }
            
            Instance.CurrentLevel.LevelNumber = levelNumber;

            Time.timeScale = 1;
        }
        else
        {
            ShowNeedMoreLivesPanel();
        }

        return asyncOp;
    }

    public void ShowNeedMoreLivesPanel()
    {
        // On the first call the prefab is loaded from Resources and instanced under the UI root.
        // Later calls only reactivate that same instance.
        if (livesNotification == null)
        {
            livesNotificationsPrefab = Resources.Load("Gui/GuiOutterPrefabs/NoLivesNotificationPrefab") as GameObject;
            livesNotification = NGUITools.AddChild(GuiUtils.GetUIRoot().gameObject, livesNotificationsPrefab);
        }
        else
        {
            NGUITools.SetActive(livesNotification.gameObject, true);
        }

    }

    public void HideNeedMoreLivesPanel()
    {
        if (livesNotification != null)
        {
            NGUITools.SetActive(livesNotification.gameObject, false);
        }
    }

    public Transform GetSpermBankIsEmptySmallDialog()
    {
        // Created once and returned afterwards as it stands; this method does not activate it
        // again.
        if (spermBankDialogGameObject == null)
        {
            spermBankDialogGameObjectPrefab = Resources.Load("Gui/GuiOutterPrefabs/SpermBankPrefab") as GameObject;
            spermBankDialogGameObject = NGUITools.AddChild(GuiUtils.GetUIRoot().gameObject, spermBankDialogGameObjectPrefab);
        }

        return spermBankDialogGameObject.transform;
    }
#endregion

#region MenusManager
    public MenusManager Menus
    {
        get
        {
            return menusManager;
        }
        set
        {
            menusManager = value;
        }
    
    }
	
#endregion

    public void PauseGame()
    {
        if (CurrentGameState != GameConstants.GameStates.PAUSED)
        {
            // ShowMenu decides whether pausing happens. When it returns false the state stays as
            // it was.
            bool hasToPause = Menus.ShowMenu();

            if (hasToPause)
            {
                CurrentGameState = GameConstants.GameStates.PAUSED;
            }
        }
          
    }
    
    public void ResumeGame()
    {
        Time.timeScale = 1;
        Menus.HideMenu();
        // Setting IN_PROGRESS does not reset the menus, so the menu hidden just before stays
        // hidden.
        CurrentGameState = GameConstants.GameStates.IN_PROGRESS;       
    }
    
    public bool CanPauseGame()
    {
        // Are we waiting for the game to start? DON'T allow it!
        GameObject countDownObj = GameObject.FindGameObjectWithTag(GameConstants.COUNTDOWN_TAG);

        // Pausing is refused while a countdown object exists and its countdown has not started.
        // With no countdown object, only the in-progress check applies.
        if (countDownObj != null)
        {
            CountDownScript countDownSc = countDownObj.GetComponent<CountDownScript>();

            if (!countDownSc.CountDownHasStarted())
            {
                return false;
            }
        }


        return CurrentGameState == GameConstants.GameStates.IN_PROGRESS;

    }

    public void LevelPlayStarted()
    {
        // The event is null when it has no subscribers, so invoking it without this check would
        // throw.
        if (LevelPlayStartedEvent != null)
        {
            LevelPlayStartedEvent();
        }
    }
}
