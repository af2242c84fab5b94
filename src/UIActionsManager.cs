/*
 * Holds the handlers that UI buttons call for pausing, resuming, settings, Facebook actions,
 * dialogs and scene changes, and each handler plays the click sound first. Awake looks up the menu
 * background and the Facebook buttons, subscribes to login changes, starts Facebook init and sets
 * which button shows. Dialogs are kept in static fields, so each is created once from Resources,
 * later only reactivated, and shared by every instance. Comparing the loaded scene index with the
 * menu index tells whether the player is inside a level, which gates life loss, restarts and
 * returns to the menu.
 */
using UnityEngine;

public class UIActionsManager : MonoBehaviour {

	/// <summary>
	/// Static, so lookups and created dialogs outlive a single instance and are shared by all of
	/// them.
	/// </summary>
	private static GameObject MenuBGGameObject = null;
	private static GameObject SendUsFeedbackObject = null;
	private static GameObject SoundButtonObject = null;
	private static GameObject FBLoginObject = null;
	private static GameObject FBInviteObject = null;
	private static GameObject AboutUsDialogObject = null;

	void Awake(){
		print("UIActionsManager");
		// Unity's null check also treats a destroyed object as null, so after a scene reload these
		// are looked up again.
		if(MenuBGGameObject==null)MenuBGGameObject = GameObject.Find("MenuBG");
		if(FBLoginObject==null)FBLoginObject = GameObject.Find("FacebookBtn");
		if(FBInviteObject==null)FBInviteObject = GameObject.Find("InviteBtn");
		
		// Subscribed before FBInit so a login finishing during init still refreshes the buttons;
		// removed again in OnDestroy.
		FBManager.FBLoginEvent += RefreshFbButtons;
		FBManager.FBInit();
		// Sets the button state now instead of waiting for a login event.
		RefreshFbButtons();
	}
	
	void OnDestroy(){
		FBManager.FBLoginEvent -= RefreshFbButtons;
	}
	
	protected void PlayClickSound(){
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.UI_SELECT);
	}
	
	public void ResumeGame(){
		PlayClickSound();
		LevelManager.Instance.ResumeGame();
		
	}
	
	public void ApplyPinSettings(){
		PlayClickSound();
		LevelManager.Instance.ResumeGame();
		SettingsAppliedValues.SaveValues();
		PlayerManager.Instance.ApplyPinchSettings();
	}
	
	public void ResumeAndApplyPinSettings(){
		PlayClickSound();
		LevelManager.Instance.ResumeGame();
		SettingsAppliedValues.SaveValues();
		PlayerManager.Instance.ApplyPinchSettings();
	}
	
	public void PauseGame(){
		PlayClickSound();
		LevelManager.Instance.PauseGame();
	}
	
	/// <summary>
	/// Removes the tuning values, the sugar total and the per-level records, then saves and reloads
	/// the settings so the values in memory match the cleared store.
	/// </summary>
	public void ClearPreferences(){
		PlayClickSound();
		PlayerPrefs.DeleteKey("XForceValue");
		PlayerPrefs.DeleteKey("YForceValue");	
		PlayerPrefs.DeleteKey("DragValue");	
		PlayerPrefs.DeleteKey("GravityValue");	
		PlayerPrefs.DeleteKey("maxXVelocity");
		PlayerPrefs.DeleteKey("maxYVelocity");
		PlayerPrefs.DeleteKey("TotalSugars");
		// Per-level keys are a prefix plus the scene index and cover indices 2 through
		// levelCount-1; with 5 scenes that is 2, 3 and 4.
		for(int i=2;i<Application.levelCount;++i){
			PlayerPrefs.DeleteKey(GameConstants.LEVEL_META_DATA+i);
			PlayerPrefs.DeleteKey(GameConstants.LEVEL_FINISHED_PREFEIX+i);
			PlayerPrefs.DeleteKey(GameConstants.LEVEL_STARS_NUMBER_PREFEIX+i);
			PlayerPrefs.DeleteKey(GameConstants.LEVEL_HIGH_SCORE_PREFEIX+i);
		}
		PlayerPrefs.Save();
		SettingsAppliedValues.LoadValueFromPersistance();
	}
	
	// Facebook Mehtods
	public void FBLogin(){	
		PlayClickSound();
		FBManager.FBLogin();
		GameStatsManager.Instance.FBConnectEvent();
	}
	
	private void RefreshFbButtons(){
		if(FBLoginObject!=null){
			// The login button shows only when logged out and the invite button only when logged
			// in.
			NGUITools.SetActive(FBLoginObject.gameObject,!FB.IsLoggedIn);
			NGUITools.SetActive(FBInviteObject.gameObject,FB.IsLoggedIn);
		}
	}
	
	public void FBInviteFriends(){
		PlayClickSound();
		FBManager.InviteFriends();
		// Handlers are added on every invite tap and whichever fires removes both.
		FBManager.FBInviteEvent += FBInviteHandler;
		FBManager.FBCancelInviteEvent += FBCancelInviteHandler;
		GameStatsManager.Instance.FBInviteFriendsEvent();
		InternalHideNeedMoreSpermDialog();
	}
	
	private void FBInviteHandler(){
		// The condition reduces to "paused or no player"; in either case, inside a level scene,
		// the state is set to in progress and the level restarts.
		if(LevelManager.Instance.CurrentGameState == GameConstants.GameStates.PAUSED || (PlayerManager.Instance.GetPlayer()==null && LevelManager.Instance.CurrentGameState!=GameConstants.GameStates.PAUSED )   ){
			int loadedLevel = Application.loadedLevel;
        	if(loadedLevel>GameConstants.LEVEL_MENU){
            	LevelManager.Instance.CurrentGameState = GameConstants.GameStates.IN_PROGRESS;
            	LevelManager.Instance.CurrentLevel.RestartCurrentLevel ();
        	}
		}
		FBManager.FBInviteEvent -= FBInviteHandler;
		FBManager.FBCancelInviteEvent -= FBCancelInviteHandler;
	}
	private void FBCancelInviteHandler(){
		if(LevelManager.Instance.CurrentGameState == GameConstants.GameStates.PAUSED || (PlayerManager.Instance.GetPlayer()==null && LevelManager.Instance.CurrentGameState!=GameConstants.GameStates.PAUSED )   ){
			int loadedLevel = Application.loadedLevel;
        	if(loadedLevel>GameConstants.LEVEL_MENU){
            	// Cancelling in the same situation returns to the menu scene instead of
            	// restarting.
            	Application.LoadLevelAsync(GameConstants.LEVEL_MENU);
        	}
		}
		FBManager.FBCancelInviteEvent -= FBCancelInviteHandler;
		FBManager.FBInviteEvent -= FBInviteHandler;
	}
	
	public void FBShareAction(){
		PlayClickSound();
		// The place is fixed at 1 for the share text.
		int playerPlace = 1;
		string link = GameConstants.GetShareLink();
		string linkName = "Spermania: The Race for Life";
		string message = GameConstants.GetGameDescription(playerPlace);
		string caption = "Spermania: The Race for Life";
		FBManager.PostTimeline(link,linkName,  message, caption);
		GameStatsManager.Instance.FBShareEvent();
	}
	
	public void FBLogout(){
		PlayClickSound();
		FBManager.CallFBLogout();
		RefreshFbButtons();
		GameStatsManager.Instance.FBDisconnectEvent();
	}
	
	public void SendUsFeedbackAction(){
		PlayClickSound();
		ShowHideConfigurationPanel();
		// The first open instantiates the prefab under the UI root and caches it; later opens only
		// reactivate the cached object.
		if(SendUsFeedbackObject==null){
			GameObject dialogPrefab = Resources.Load("Gui/GuiOutterPrefabs/SendUsFeedbackDialog") as GameObject;
			SendUsFeedbackObject = NGUITools.AddChild(GuiUtils.GetUIRoot().gameObject,dialogPrefab);	
		}
		else
		{
			NGUITools.SetActive(SendUsFeedbackObject.gameObject,true);
		}
	}
	
	public void SubmitFeedbackAction(){
		PlayClickSound();
		if(SendUsFeedbackObject!=null){
			// The label is looked up by name across the scene, and empty text is not sent; the
			// dialog is hidden whether or not anything was sent.
			GameObject labelTextField = GameObject.Find("FeedbackLabel");
			if(labelTextField!=null){
				UILabel uiTextArea = labelTextField.transform.GetComponent<UILabel>();
				if(uiTextArea!=null){
					string textToSend = uiTextArea.text;
					if(!string.IsNullOrEmpty(textToSend)){
						GameStatsManager.Instance.SendUsFeedback(textToSend);
					}
				}
			}
			NGUITools.SetActive(SendUsFeedbackObject.gameObject,false);
		}
	}
	
	public void ShowInfo(){
		PlayClickSound();
		ShowHideConfigurationPanel();
		// Follows the same create-once, then reactivate pattern as the feedback dialog.
		if(AboutUsDialogObject==null){
			GameObject dialogPrefab = Resources.Load("Gui/GuiOutterPrefabs/AboutUsDialog") as GameObject;
			AboutUsDialogObject = NGUITools.AddChild(GuiUtils.GetUIRoot().gameObject,dialogPrefab);	
		}
		else
		{
			NGUITools.SetActive(AboutUsDialogObject.gameObject,true);
		}
	}
	
	public void ShowNeedMoreSpermDialog(){
		PlayClickSound();
		LevelManager.Instance.ShowNeedMoreLivesPanel();
	}
	
	public void HideNeedMoreSpermDialog(){
		PlayClickSound();
		LevelManager.Instance.HideNeedMoreLivesPanel();
		int loadedLevel = Application.loadedLevel;
        // Closing the lives panel from inside a level also returns to the menu scene; on other
        // scenes only the panel closes.
        if(loadedLevel>GameConstants.LEVEL_MENU){
            Application.LoadLevelAsync(GameConstants.LEVEL_MENU);
        }
	}
	
	public void ShowInternalSpermBankPanel(){
		PlayClickSound();	
		// The bank dialog replaces the lives panel and a purchase event is recorded only when that
		// dialog exists; the lives panel is hidden in either case.
		Transform spermBankDialog = LevelManager.Instance.GetSpermBankIsEmptySmallDialog();
		
		if(spermBankDialog!=null ){
			LevelManager.Instance.HideNeedMoreLivesPanel();
			NGUITools.SetActive(spermBankDialog.gameObject,true);
			GameStatsManager.Instance.GoodsPurchasedEvent(null);
		}
		InternalHideNeedMoreSpermDialog();
	}
	
	
	public void InternalHideNeedMoreSpermDialog(){
		PlayClickSound();	
		LevelManager.Instance.HideNeedMoreLivesPanel();
	}
	
	public void CloseInfoPanel(){
		PlayClickSound();
		if(AboutUsDialogObject!=null){
			NGUITools.SetActive(AboutUsDialogObject.gameObject,false);
		}
	}
	
	public void CloseInternalSpermBankPanel(){
		PlayClickSound();
		Transform spermBankDialog = LevelManager.Instance.GetSpermBankIsEmptySmallDialog();
		
		if(spermBankDialog!=null ){
			NGUITools.SetActive(spermBankDialog.gameObject,false);
		}
	}
	
	public void CloseFeedbackDialog(){
		PlayClickSound();
		if(SendUsFeedbackObject!=null){
			NGUITools.SetActive(SendUsFeedbackObject.gameObject,false);
		}
	}
	
	/// <summary>
	/// Flips the stored music flag, refreshes the sound button sprite, then starts or stops the
	/// music to match.
	/// </summary>
	public void EnableDisableMusic(){
		PlayClickSound();
		bool playMusic = PersistanceManager.Instance.IsPlayMusic();
		PersistanceManager.Instance.SetPlayMusic(!playMusic);
		ChangeButtonSprite();
		// Re-reads the stored flag rather than using !playMusic, so playback follows what persistence
		// actually kept.
		playMusic = PersistanceManager.Instance.IsPlayMusic();
		if(playMusic){
			AudioManager.EnableMusic();
		}else{
			AudioManager.DisableMusic();	
		}	
	}
	
	private void ChangeButtonSprite(){
		GameObject uiSoundButton = GameObject.Find("SoundBtn");
		if(uiSoundButton!=null){
			SoundButtonScript soundButtonScript = uiSoundButton.GetComponent<SoundButtonScript>();
			if(soundButtonScript!=null){
				soundButtonScript.ApplyButtonSprites();
			}
		}	
	}
	
	public void EnableDisableSound(){
		PlayClickSound();
		bool playSound = PersistanceManager.Instance.IsPlaySound();
		// Only the stored flag changes here; no sprite or playback call is made.
		PersistanceManager.Instance.SetPlaySound(!playSound);
	}
	
	public void ShowHideConfigurationPanel(){
		PlayClickSound();
		if(MenuBGGameObject!=null){
			// Toggles the landing page menu; the feedback and info actions call this too, so
			// opening either of them toggles that menu.
			LandingPageMenu landingPage = MenuBGGameObject.GetComponent<LandingPageMenu>();
			if(landingPage!=null){
				landingPage.ShowHide();
			}
		}
	}
	
	public void GoHome(){
		PlayClickSound();
		int loadedLevel = Application.loadedLevel;
        // Leaving a level while the player still exists costs a life; with no player, no life is
        // taken.
        if(loadedLevel>GameConstants.LEVEL_MENU  && PlayerManager.Instance.GetPlayer()!=null ){
            LivesController.Instance.LoseLife();
        }
        Application.LoadLevelAsync(GameConstants.LEVEL_HOME);
	}
	
	public void GoToLevels(){
		PlayClickSound();
		int loadedLevel = Application.loadedLevel;
        // Follows the same life rule as GoHome, but loads the menu scene instead of home.
        if(loadedLevel>GameConstants.LEVEL_MENU  && PlayerManager.Instance.GetPlayer()!=null ){
            LivesController.Instance.LoseLife();
        }
        Application.LoadLevelAsync(GameConstants.LEVEL_MENU);
	}
	
	public void ShowPinchSettings(){
		PlayClickSound();
		// A time scale of 0 freezes time-driven motion while the settings menu shows;
		// RestartCurrentLevel sets it back to 1.
		Time.timeScale = 0;
		LevelManager.Instance.Menus.ShowLevelPinchSettingsMenu();
	}
	
	public void RestartCurrentLevel(){
		PlayClickSound();
		Time.timeScale = 1;
		// Recreates the player if it is gone, otherwise only resets its collisions, before the
		// level restarts.
		if(PlayerManager.Instance.GetPlayer()==null)
        	PlayerManager.Instance.ReCreatePlayer();
		else
			PlayerManager.Instance.ResetPlayerCollisions();
        
        LevelManager.Instance.CurrentLevel.RestartCurrentLevel ();
	}
	
	public void StartLevelButton(){
		PlayClickSound();
		LevelManager.Instance.PauseGame();
	}
	
	public void CloseLevelOneTwoHelper(){
		PlayClickSound();
		// Finds the countdown by object name and starts it if it exists.
		GameObject go = GameObject.Find("CountDownNumber");
		if(go!=null){
			CountDownScript countdown = go.GetComponent<CountDownScript>();
			if(countdown!=null){
				countdown.StartCounting();	
			}
		}
	}
}
