/*
 * Holds the game's shared string keys, object tags, layer numbers, menu object names, analytics
 * event keys and enums in one class, along with small helpers that build text shown to the player.
 * Most members are readonly strings that other code combines with level numbers or passes to
 * lookups by name. The static constructor fills the pinch force table that
 * GetPinchForceOptionValue reads. The message helpers choose lines with UnityEngine.Random, so the
 * same call can return different text. The gravity scale getters read Sperm.pinchForceValues
 * rather than anything stored here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameConstants 
{		
	public static readonly string LATEST_LEVEL = "_latestlevelstring6";
	public static readonly string LEVEL_PERSISTANCE_INFO_PREFIX = "_level_persistance_info_prefix_";

//GENERIC GAME PREFS
	public static readonly string LEVEL_META_DATA = "LEVEL_META_DATA_";
	
	
//PLAYER PREFS LABELS
	
	//GENERIC PLAYER PREFS
	public static readonly string LEVEL_STARS_NUMBER_PREFEIX = "LEVEL_STARS_NUMBER_";//mathced with a level number after it
	public static readonly string LEVEL_FINISHED_PREFEIX = "LEVEL_FINISHED_";//mathced with a level number after it
	public static readonly string LEVEL_HIGH_SCORE_PREFEIX = "LEVEL_HIGH_SCORE_";//mathced with a level number after it
	public static readonly string AVAILABLE = "AVAILABLE";
				
	//LEVEL 1 SPECIFIC
	public static readonly string PLAYER_OBJ_TAG = "Player";
	public static readonly string NPC_OBJ_TAG = "NPC";
	public static readonly string COUNTDOWN_TAG = "CountDownTag";
	public static readonly string COLLIDABLE_ENV = "CollidableEnv";
	public static readonly string ENERGY_KEY = "Energy";
	public static readonly string CAMERA_MIN_VALUE = "CameraMinValue";
	public static readonly string CAMERA_MAX_VALUE = "CameraMaxValue";
	
	
	//LAYERS
	public static readonly int FLOOR_LAYER_INTVALUE = 12;
	/// <summary>
	/// These integers are Unity layer indices, which range from 0 to 31, and they only mean
	/// something if they agree with the layers set up in the project's settings.
	/// </summary>
	public static readonly int ROOF_LAYER_INTVALUE = 11;
	public static readonly int RACING_SPERMS_LAYER_INTVALUE = 13;
	public static readonly int CAMDLIMITS_LAYER_INTVALUE = 9;
	public static readonly int CAMULIMITS_LAYER_INTVALUE = 10;

	
	//FILLER GROUPS
	public static readonly string F_FILLERS = "F_Fillers";
	public static readonly string R_FILLERS = "R_Fillers";
	public static readonly string C_FILLERS = "C_Fillers";
	
	
	public static readonly string ACID_WALL_STRING = "AcidWall";

	public static readonly string PLAY_SOUND = "PLAY_SOUND";
	public static readonly string PLAY_MUSIC = "PLAY_MUSIC";

	public static readonly string YES_STRING = "Yes";
	public static readonly string NO_STRING = "No";

		
	/// <summary>
	/// Private, so GetPinchForceOptionValue is its only reader here; it holds three vectors once
	/// the static constructor has run.
	/// </summary>
	static List<Vector3> PinchForceValues = new List<Vector3>();

	public static readonly string PLAYER_HIT_WALL = "PlayerHitWall";
	public static readonly string REFERENCE_TIME = "ReferenceTime";
	public static readonly string TIME_TAKEN_PLAYER_TO_FINISH = "TimeTakenPlayerToFinish";
	public static readonly string SUGAR_MOLECULE_TAKEN = "SugarTaken";
	
	/// <summary>
	/// Shared states and notification reasons are declared here so that every class that switches
	/// on them uses the same enum type.
	/// </summary>
	public enum GameStates {IN_PROGRESS, PAUSED, LEVELING_UP}
	public enum NotificationReason {OTHER_SPERM_FINISHED_RACE, OTHER_SPERM_DIED}



	//Game visuals and resources
	public static readonly string LEVEL_PAUSED_MENU = "PausedMenu";
	public static readonly string LEVEL_MENUS_HOLDER_STRING = "MenusHolder";
	public static readonly string LEVEL_PAUSE_MAINMENU_IN_GAME_PANEL = "InGameMenuPanel";
	public static readonly string LEVEL_LEVELUP_MENU = "LevelUpMenu";
	public static readonly string LEVEL_LOST_MENU = "LostMenu";
	public static readonly string LEVEL_PINCH_SETTINGS_MENU = "PinchSettings";
	public static readonly string LEVEL_INGAME_NOTIFICATION_PANEL = "InGameNotificationPanel";
	public static readonly string LEVEL_LOADING_SPRITE = "LoadingImage";
		
	public static readonly string LEVEL_IN_GAME_MEDALS_PANEL = "MedalsPanel";
	public static readonly string LEVEL_IN_GAME_ENERGY_PANEL = "EnergyPanel";

	public static readonly string GAME_FINISHED_PANEL_LABEL = "GameFinishedPopup";

	//Scene indices
	public static readonly int LEVEL_HOME = 0;
	/// <summary>
	/// These are scene build indices, so reordering scenes in the build settings changes which
	/// scene each value opens.
	/// </summary>
	public static readonly int LEVEL_MENU = 1;

	public static readonly string LIVES_NUMBER = "LIVES_NUMBER";
	public static readonly string LAST_DATE_LIFE_CLAIMED = "LastDateLifeClaimed";




	//WInners panel
	public static readonly string WINNERS_PANEL = "WinnersPanel";
	public static readonly string WINNER_BLUE = "bluewinner";
	public static readonly string WINNER_GREEN = "greenwinner";
	public static readonly string WINNER_PURPPLE = "purplewinner";
	public static readonly string WINNER_ORANGE = "orangewinner";
	public static readonly string FIRST_POSITION_MEDAL = "zfirstpositionmedal";
	public static readonly string SECOND_POSITION_MEDAL = "zsecondpositionmedal";
	public static readonly string THIRD_POSITION_MEDAL = "zthirdpositionmedal";
	public static readonly string FLAG_PANEL = "zzflagpanel";

	//flag panel
	public static readonly string CANT_PLAY_MESSAGE = "You are out of sperms, please try to collect some to play";

	public static readonly string PROGRESS_SMALL = "progress";
	public static readonly string PROGRESS_CAP = "Progress";

	//this is the actual enum
	public enum GAME_SOUNDS : int 
	{
		/// <summary>
		/// Members take int values from 0 in declared order, so MEDAL_FIRST is 0 and
		/// RACE_COUNT_DOWN is 40; inserting or reordering a member shifts every later value
		/// wherever these numbers are stored.
		/// </summary>
		MEDAL_FIRST,
		MEDAL_SECOND,
		MEDAL_THIRD,
		MEDAL_FORTH,
		MEDAL_FIFTH,
		MEDAL_WORSE,
		MEDAL_BETTER,
		UI_SELECT,
		ENERGY_LOW,
		SUGAR_TAKEN_SOUND,
		ENERGY_DEPLEATED,
		SPEED_BOOST,
		PODUIM_SOUND,
		ENERGY_INCREASE,
		ACID_WALL_IMPACT,
		PLAYER_WIN_POPUP,
		PLAYER_LOOSE_POPUP,
		PLAYER_DIE_POPUP,
		PLAYER_INJURED,
		PLAYER_DEATH,
		SWIM_NORMAL,
		SWIM_FAST,
		SWIM_SICK,
		BLING,
		SPERM_IDEL,
		SPERM_IMPACT,
		SPERM_SHIELD_POWERUP,
		ACID_POND_POP,
		ACID_POND_IMPACT,
		ACID_POND_IDLE,
		WB_SEEN,
		WB_ATTACK,
		YELLOW_VIRUS_SEEN,
		YELLOW_VIRUS_EXPLODE,
		RED_VIRUS_SEEN,
		RED_VIRUS_EXPLODE,
		GREEN_VIRUS_SEEN,
		GREEN_VIRUS_EXPLODE,
		CURED_FROM_VIRUS,
		RACE_START,
		RACE_COUNT_DOWN,
		
	}



	public enum PLAYER_ACTION_TYPE {PLAY, SWIM, SWIPE}
	public enum PLAYER_SWIM_STATE{NORMAL, FAST, SICK, NONE}
	
	
	//random sentences for when you die
	static List<string> OutOfEnergySentnces = new List<string>(new string[]{
		"I ain't got no more stamina!", "How I gonna swim with no stamina?", "I gonna get that egg, but me needs stamina!", "How you expect me to win with no stamina?"});
	/// <summary>
	/// Each list holds four lines, and GetDeathReasonString passes one of them to GetRandomSentence
	/// to choose which line is shown.
	/// </summary>
	static List<string> SuddenDeathSentnces = new List<string>(new string[]{
		"Dang, that thing killed me!", "A tragic murder!", "I was swimming good until an untimely accident!", "That ain't fair, I got killed!"});
	static List<string> NotInTop3Sentnces = new List<string>(new string[]{
		"I gotta swim faster if I want that egg!", "This ain't a walk in the park! Faster!", "You gotta make me swim faster if we're gonna win!", "I move my arms fast, but it ain't good enough!"});
	
	
	//analytics keys
	public static readonly string OPEN_GAME_EVENT_KEY = "OPEN_GAME";
	/// <summary>
	/// Analytics event names; the receiving side groups events by the exact string, so renaming a
	/// key starts a new event name.
	/// </summary>
	public static readonly string OPEN_PAGE_EVENT_KEY = "OPEN_PAGE";
	public static readonly string APPLICATION_EXIT_KEY = "APPLICATION_EXIT";
	public static readonly string START_LEVEL_KEY = "START_LEVEL_EVENT_KEY";
	public static readonly string DEATH_EVENT_KEY = "DEATH_EVENT_KEY";
	public static readonly string FINISH_LEVEL_KEY = "FINISH_LEVEL_EVENT_KEY";
	public static readonly string GOODS_PURCHASE_KEY = "GOODS_PURCHASE_KEY";
	
	public static readonly string FBCONNECT_KEY = "Facebook connect";
	public static readonly string FBINVITE_FRIENDS_KEY = "Facebook invite friends";
	public static readonly string FBSHARE_KEY = "Facebook share";
	public static readonly string SEND_US_FEEDBACK_KEY = "Send us feedback";
	
	
	public static readonly string FBConnectEventResult_KEY = "FB Connect Event Result";
	public static readonly string FBInviteFriendsEventResult_KEY = "FB Invite Friends Event Result";
	public static readonly string FBShareEventResult_KEY = "FB Share Event Result";
	public static readonly string FBUserData_KEY = "FB User Data";
	public static readonly string FBDisconnectEvent_KEY = "FB Disconnect Event";
	
	/// <summary>
	/// Looks up a pinch force option by index. The result comes straight from the table, with no
	/// clamping.
	/// </summary>
	public static Vector3 GetPinchForceOptionValue(int optionNumber)
	{
		// Indices 0 to 2 return the stored vectors, and 3 or above returns Vector3.zero. A
		// negative index passes this test and makes the list indexer throw
		// ArgumentOutOfRangeException.
		if(optionNumber < PinchForceValues.Count)
			return PinchForceValues[optionNumber];
		else
			return new Vector3();
	}
	
	/// <summary>
	/// Field initializers run before this body, so the list already exists when the three Adds run;
	/// any first use of the class triggers this.
	/// </summary>
	static GameConstants()
	{
		PinchForceValues.Add(new Vector3(4, 10, 7));
		PinchForceValues.Add(new Vector3(4, 7, 3));
		PinchForceValues.Add(new Vector3(4, 4, 1));
	}
	
	
	/// <summary>
	/// Returns the z component of Sperm.pinchForceValues, as GetSavedGravityScaleValue does.
	/// </summary>
	public static float GetGravityScaleValue(int optionNumber)
	{
		return Sperm.pinchForceValues.z;
		
	}
	
	public static float GetSavedGravityScaleValue()
	{
		return Sperm.pinchForceValues.z;
	}
	
	/// <summary>
	/// Returns a fixed link string, with nothing built at run time.
	/// </summary>
	public static string GetShareLink()
	{
		return "http://www.racegame.example/";
	}
	
	public static string GetGameDescription(int playerPlace)
	{
		// Both lines start empty, so a place other than 1, 2 or 3 leaves firstLine empty and the
		// result starts with the newline.
		string firstLine = string.Empty, secondLine = string.Empty;
		
		switch (playerPlace) 
		{
		case 1:
			firstLine = "I'm a first-place swimmer!";
			break;
		case 2:
			firstLine = "I'm a second-place swimmer!";
			break;
		case 3:
			firstLine = "I'm a third-place swimmer!";
			break;
		}
		// The int overload of Random.Range excludes its upper bound, so rand is 1 to 6 and one of
		// the six cases below always sets secondLine.
		int rand = UnityEngine.Random.Range(1, 7);
		switch (rand) 
		{
		case 1:
			secondLine = "If only creating life were always this easy. ";
			break;
		case 2:
			secondLine = "Reaching the egg isn't as easy as it sounds!";
			break;
		case 3:
			secondLine = "Now that's stamina!";
			break;
		case 4:
			secondLine = "Have you got what it takes?";
			break;
		case 5:
			secondLine = "Someone better stop me!";
			break;
		case 6:
			secondLine = "It's so much more than a race for points...";
			break;
		}
		
		return firstLine + "\n" + secondLine;
	}
	
	/// <summary>
	/// Random.Range(0, Count) never returns Count, so any index it produces is valid; an empty list
	/// would make the indexer throw.
	/// </summary>
	static string GetRandomSentence(List<string> sentences)
	{
		return sentences[UnityEngine.Random.Range(0, sentences.Count)];
	}
	
	public static string GetDeathReasonString(Level.LosingReasonEnum losingReasonValue)
	{
		// Any reason not listed below, including the default branch, keeps this fixed text.
		string returnString = "You failed !";
		switch (losingReasonValue) {
		case Level.LosingReasonEnum.Acid_Hit:
			returnString = GetRandomSentence(SuddenDeathSentnces);
			break;
		case Level.LosingReasonEnum.Energy_Drain:
			returnString = GetRandomSentence(OutOfEnergySentnces);
			break;
		// Only Slow uses the not-in-top-three lines; Energy_Drain uses the stamina lines, and
		// every hit or death reason uses the sudden death lines.
		case Level.LosingReasonEnum.Slow:
			returnString = GetRandomSentence(NotInTop3Sentnces);;
			break;
		case Level.LosingReasonEnum.Tentacle:
			returnString = GetRandomSentence(SuddenDeathSentnces);
			break;
		case Level.LosingReasonEnum.Acid_Pond_Hit:
			returnString = GetRandomSentence(SuddenDeathSentnces);
			break;
		case Level.LosingReasonEnum.Acid_Drop_Hit:
			returnString = GetRandomSentence(SuddenDeathSentnces);
			break;
		case Level.LosingReasonEnum.Virus_Hit:
			returnString = GetRandomSentence(SuddenDeathSentnces);
			break;
		default:
			break;
		}
		
		return returnString;
	}
	
	public static string GetFBInviteFriendsMessage()
	{
		// Random.Range(0, 5) yields 0 to 4, and each value matches one of the cases below.
		int idx = UnityEngine.Random.Range(0, 5);
		switch (idx) {
		case 0:
			return "Have you got the stamina to win the only race that matters? Play Spermania, the epic journey to create life!";
		case 1:
			return "Brave is the one who races against millions to create life. Play Spermania, the only race that matters!";
		case 2:
			return "Stamina. Fortitude. Motor skills. Racing a sperm takes skill. Find out for yourself playing Spermania, the epic journey to create life!";
		case 3:
			return "Have you got the stamina to win the only race that matters? Play Spermania, the epic journey to create life!";
		case 4:
			return "Hail the mighty sperm, whose treacherous journey is the only one that ends in creating life!Give it a shot, play Spermania!";
		}
		return "Join Spermania and have some fun";
	}
	
	/// <summary>
	/// Reports whether the running device supports render textures, read from SystemInfo.
	/// </summary>
	public static bool IsUnityPro()
	{
		return SystemInfo.supportsRenderTextures;
	}
	
	public static bool CanDisplayHints()
	{
		// Application.loadedLevel is the build index of the loaded scene, so hints are allowed in
		// scenes 0 to 4 and refused from index 5 upward.
		int currentLevel = Application.loadedLevel;
		if(currentLevel < 5)
			return true;
		return false;
	}
}
