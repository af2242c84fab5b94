/*
 * Holds the state of one level run: its number, energy, sugars, rank, stars, losing reason, save
 * points and a lazily created performance indicator. It raises events when the level finishes or
 * fails, or when a save point is loaded. Finishing turns the rank into stars, keeps the better of
 * the new and stored stars, saves the level through LevelManager and reports it to analytics. Save
 * points are created once per x position and one is marked latest; applying that one restores
 * energy and camera limits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class Level
{
	// Definition ------------
	#region Delegates

	public delegate void LevelFinishedDelegate(object sender, EventArgs args);
	public delegate void LevelStartedDelegate(object sender, EventArgs args);
	public delegate void LevelFailedDelegate(object sender, EventArgs args);
	public delegate void SavePointLoadedDelegate(SavePointModel model, bool delayed);
	#endregion
	#region LosingReason
	public enum LosingReasonEnum {None , Energy_Drain,Tentacle,Slow,Virus_Hit,Acid_Pond_Hit,Acid_Drop_Hit,Acid_Hit,EndedRace,COUNT};
	#endregion
	#region Events

	[field: NonSerialized]
	public event LevelFinishedDelegate OnLevelFinished;
	
	[field: NonSerialized]
	public event LevelStartedDelegate OnLevelStarted;

	[field: NonSerialized]
	public event LevelFailedDelegate OnLevelFailed;

	[field: NonSerialized]
	public event SavePointLoadedDelegate OnSavePointLoaded;

	#endregion
	// Variables ---------------
	#region Variables

	private List<SavePointModel> savePoints;
	private SavePointModel latestSavePointSaved;
	private SugarModel levelSugars;
	[NonSerialized]
	private EnergyModel energy;
	private	int levelNumber = 2 ;
	private int playerRank = 0 ; //0 - not reached yet, 1 - first(gold), 2 - second (silver) , 3 - fired(bronze)
	private LosingReasonEnum losingReason ;

	public int totalLevelSugars = 0 ;

	[NonSerialized]
	PlayerPerformanceIndicatorManager indicator = null ; 

	private int numberOfStarsAchieved = 0;

	private bool levelPlayedAndFinished = false;

	private float levelLength = 0;

	private bool GameOver = false;
	#endregion
	// Accessors ---------------
	#region Accessors
	public int LevelNumber
	{
		get
		{
			return levelNumber ;
		}
		set
		{
			//when we set the level then assign the energy to its starting value
			Energy.SetUnitsValue(EnergyModel.MAX_UNITS);
			// Setting the number also counts as starting the level: energy was just refilled, the
			// level's sugar count starts again and a start event goes to analytics, so any assignment
			// of LevelNumber reports a start.
			levelNumber = value ;
			Sugars.LevelWasLoaded();

			GameStatsManager.Instance.StartLevelEvent(levelNumber);
		}
	}
	
	//Calculates the minimum length in meters that the player's sperm will have to go through
	//to reach the end of the leevl. Only calculated when referenced and NOT every frame. Avoid Slow Down.
	private void CalculateLevelLength(){
		if (PlayerManager.Instance.GetPlayer () != null) {
			float playerX = PlayerManager.Instance.GetPlayer ().position.x;
			float finishX = 0.0f;
			GameObject finishLine = GameObject.FindGameObjectWithTag("FinishLine");

			if(finishLine != null)
				finishX = finishLine.transform.position.x;
			
			// Distance is measured along x only. Without a FinishLine-tagged object finishX stays
			// 0, so a player at x 40 gives -40. Without a player, the previous length is returned
			// unchanged.
			levelLength = finishX - playerX;
		}
	}

	//Sets the last saved savepoint the player passed. This is used to display how close the player was to the end of the level in Results.
	public SavePointModel LatestCheckPoint{
		get{
			return latestSavePointSaved;
		}
		set{
			latestSavePointSaved = value;
		}
	}

	//The Must be (minimum) distance in mter that the sperm will have to go through to reach the end of the level.
	public float LevelLength{
		get{
			CalculateLevelLength();
			return levelLength;
		}
	}

	public SugarModel Sugars
	{
		get
		{
			// Lazily creates sugars or energy when they are null, e.g. energy after
			// deserialization, since that field is not serialized.
			CreateDefault();
			return levelSugars;
		}
	}
	
	public EnergyModel Energy
	{
		get
		{
			CreateDefault();
			return energy;
		}
	}	
	public int PlayerRank{
		get
		{
			return playerRank;
		}
		set
		{
			playerRank = value ; 
		}
	}
	
	public LosingReasonEnum LosingReason
	{
		get
		{
			return losingReason;
		}
		set
		{
			losingReason = value;
		}
		
	}

	public int NumberOfStars{

		get
		{

			return numberOfStarsAchieved;
		}
		set
		{
			numberOfStarsAchieved = value;
		}
	}

	public bool PlayedAndFinished{
		get{
			return levelPlayedAndFinished;
		}
		set{
			levelPlayedAndFinished = value;
		}
	}

	#endregion
	// Consructors -------------
	#region Consructors
	public Level() 
	{
		savePoints = new List<SavePointModel>();
		energy = new EnergyModel();

	    CreateDefault();
	}
	#endregion
	// Methods -----------------
	#region Methods
	/// <summary>
	/// Creates the default values for this level and initializes it.
	/// </summary>	
	private void CreateDefault()
	{
		if (levelSugars == null) 
		{	
			levelSugars = new SugarModel();
			levelSugars.Level = levelNumber ; 		
		}
		
		if (energy == null)
		{
			energy = new EnergyModel();	
			energy.SetUnitsValue(EnergyModel.MAX_UNITS);
		}
	}

	public void DebugSavePoints()
	{
		Debug.Log(savePoints.Count);
	}

	public void NotifyLevelFinished(object sender, EventArgs args)
	{
		LevelMetaData thisLevelMetaData = LevelManager.Instance.GetLevelInformation(levelNumber);

		levelPlayedAndFinished = true;

		// Rank 1 gives 3 stars, rank 2 gives 2, and any other rank, including 0 for not reached,
		// gives 1.
		if (playerRank == 1) {
			numberOfStarsAchieved = 3;
		}else if(playerRank == 2)
		{
			numberOfStarsAchieved = 2;
		}else{
			numberOfStarsAchieved = 1;
		}
		
			//if past star reached is more than that of the  new level star then don't override it
		if(thisLevelMetaData != null && numberOfStarsAchieved <= thisLevelMetaData.numberOfStars)
		{	
			// Stored stars win ties and higher values: stored 3 with a new rank of 2 keeps 3,
			// while stored 1 with rank 1 becomes 3.
			numberOfStarsAchieved = thisLevelMetaData.numberOfStars;
		}
		
			//save it
		LevelManager.Instance.SetLevelInformationMetaData(this);

		// Listeners run after the level is saved with its final star count. Sugar totals are saved
		// and analytics are reported only after the listeners return.
		if(OnLevelFinished != null)
		{
			OnLevelFinished(sender, args);
		}

		Sugars.SaveTotalSugars();

		GameStatsManager.Instance.FinishLevelEvent(levelNumber);
	}

	private void calculateNumberOfStarsGot()
	{

	}
	
	public void NotifyLevelFailed(object sender, EventArgs args)
	{
		// With no OnLevelFailed subscriber there is nobody to tell.
		if (OnLevelFailed != null) {
			OnLevelFailed(sender, args);
		}
	}

	/// <summary>
	/// Raises OnLevelFinished directly, without the star, save and analytics steps of
	/// NotifyLevelFinished, then sets the game-over flag until RestartLevel clears it.
	/// </summary>
	public void SetGameOver(){

		if (OnLevelFinished != null) {
			OnLevelFinished(this, EventArgs.Empty);
		}

		GameOver = true;
	}
	public bool IsGameOver(){
		return GameOver;
	}
	public void RestartLevel(){
		GameOver = false;
	}
	public void RestartCurrentLevel()
	{
		bool loadingResult = LevelManager.Instance.LoadScene(levelNumber);

		// A life is spent and the state reset only when LoadScene reports success; a failed load
		// leaves rank, losing reason and energy as they were.
		if (loadingResult) {
			LivesController.Instance.LoseLife ();
			playerRank = 0;
			losingReason = LosingReasonEnum.None;
			LevelManager.Instance.Menus.ResetMenus ();
			LevelManager.Instance.CurrentGameState = GameConstants.GameStates.IN_PROGRESS;
			Sugars.LevelWasLoaded ();
			energy.SetUnitsValue (EnergyModel.MAX_UNITS);

		}
	}

	public SavePointModel LoadLatestSavePoint()
	{
		return null;
	}

	public SavePointModel CreateSavePoint(float x, float y,int levelNumber	,int ID)
	{
		foreach(SavePointModel sp in savePoints)
		{
			// A save point whose x exactly equals an existing one's is rejected with null, so each
			// x position holds at most one save point; close but different x values are both kept.
			if(sp.position.X == x)
			{
				return null;
			}
		}
		 
		SavePointModel model = new SavePointModel(x,y,levelNumber,ID);
		if(model!= null)
			savePoints.Add(model);
		return model;

	}
	public void MarkSavePointAsLatest(SavePointModel model)
	{
		if(model != null)
			latestSavePointSaved = model;
	}

	public void ApplyLatestSavePoint(){

		// Nothing is restored unless a save point is marked latest and OnSavePointLoaded has a
		// subscriber. Listeners are told first, with delayed set to false, then energy and the
		// camera min and max are taken from the save point's stored properties, and any missing
		// camera value is passed on as null.
		if (latestSavePointSaved != null) {
			if(OnSavePointLoaded != null)
			{	
				OnSavePointLoaded(latestSavePointSaved,false);
		
				object energyAtSavePoint = latestSavePointSaved.GetValueForProperty(GameConstants.ENERGY_KEY);

				if(energyAtSavePoint != null)
				{	
					// The cast unboxes, so the stored value must be a boxed float; a boxed double
					// or int throws InvalidCastException.
					Energy.SetUnitsValue((float) energyAtSavePoint);
				}
				
				//Camera size settings
				object MinSizeObj = latestSavePointSaved.GetValueForProperty(GameConstants.CAMERA_MIN_VALUE);
				PersistableVector2 cameraMinSize = null;
				PersistableVector2 cameraMaxSize = null;


				if(MinSizeObj != null)
				{	

					cameraMinSize = (PersistableVector2)MinSizeObj;
				}
				
				object MaxSizeObj = latestSavePointSaved.GetValueForProperty(GameConstants.CAMERA_MAX_VALUE);
				if(MaxSizeObj != null){					
					cameraMaxSize = (PersistableVector2)MaxSizeObj;
				}

				Camera cam = Camera.main;
				CameraFollow cameraFollow = cam.gameObject.GetComponent<CameraFollow>();
				cameraFollow.ApplyMinMaxValues(cameraMinSize, cameraMaxSize);
						
			}		
		}
	}
	

	

	/// <summary>
	/// Works like ApplyLatestSavePoint but passes delayed as true and restores only energy; camera
	/// limits are left unchanged here.
	/// </summary>
	public void ApplyLatestSavePointDelayed(){
		if (latestSavePointSaved != null) {
			if(OnSavePointLoaded != null)
			{
				OnSavePointLoaded(latestSavePointSaved,true);
				
				object energyAtSavePoint = latestSavePointSaved.GetValueForProperty(GameConstants.ENERGY_KEY);
				
				if(energyAtSavePoint != null)
				{					
					Energy.SetUnitsValue((float)energyAtSavePoint);
				}
			}
		}
	}
	
	public void ReApplyCameraMinMax(){

		// Unlike the apply methods, this one does not check latestSavePointSaved, so a save point
		// must be marked latest before it is called.
		object MinSizeObj = latestSavePointSaved.GetValueForProperty(GameConstants.CAMERA_MIN_VALUE);
		PersistableVector2 cameraMinSize = null;
		PersistableVector2 cameraMaxSize = null;
		if(MinSizeObj != null)
		{	
			
			cameraMinSize = (PersistableVector2)MinSizeObj;
		}
		
		object MaxSizeObj = latestSavePointSaved.GetValueForProperty(GameConstants.CAMERA_MAX_VALUE);
		if(MaxSizeObj != null){					
			cameraMaxSize = (PersistableVector2)MaxSizeObj;
		}
		
		Camera cam = Camera.main;
		CameraFollow cameraFollow = cam.gameObject.GetComponent<CameraFollow>();
		cameraFollow.ApplyMinMaxValues(cameraMinSize, cameraMaxSize);
	}


	public SavePointModel getCorrespondingSavePointModel(float x, float y)
	{
		SavePointModel savePointModel = null;
		// Returns the first save point, in creation order, whose CheckSavePointContainer result
		// for (x, y) is non-null, or null if none match.
		foreach (SavePointModel model in savePoints) 
		{		
			savePointModel = model.CheckSavePointContainer(x, y);
			if(savePointModel != null)
			{
				break;
			}
		}
		return savePointModel;
	}

	public void LevelWasLoadedFromPersistance()
	{

	}

	public PlayerPerformanceIndicatorManager getLevelPerformanceIndicator()
	{
		// Created on first use and not serialized, so a deserialized level starts with a fresh,
		// empty indicator.
		if(indicator == null)
		{	
			indicator = new PlayerPerformanceIndicatorManager();
		}
		return indicator;
	}

	
	public void ConsumeMessage(String messageKey ,object value)
	{
		IndicatorMessage message = new IndicatorMessage (messageKey, value);
		
		getLevelPerformanceIndicator().ConsumeMessage(message);
	}
	
	public float GetTotalContribution()
	{
		return getLevelPerformanceIndicator().CalculateScoreContributions();
	}
	#endregion
}
