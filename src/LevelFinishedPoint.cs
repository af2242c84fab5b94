/*
 * Acts as a 2D trigger at the race finish line and handles what happens when the race ends. The
 * first time the player enters, it plays the podium sound, switches the level state to
 * LEVELING_UP, claims a finishing position and takes control away from the player. Each NPC racer
 * that enters is marked finished and given a position once, tracked by its instance id. The win or
 * loss outcome arrives through RaceManager's race-finished event, subscribed in Start. That
 * handler either shows the level-up popup or removes a life and shows the lost menu after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider2D))]
public class LevelFinishedPoint : MonoBehaviour {

    /// <summary>
    /// Set on the first player entry and never reset in this class, so the player's sound, state
    /// change and position claim run only once for this component.
    /// </summary>
    private bool pointReached;

    /// <summary>
    /// Instance ids, stored as strings, of NPC racers that already have a finishing position, so a
    /// racer whose collider enters again cannot claim a second position.
    /// </summary>
    private List<string> achievedIds = new List<string>();

    private void Awake()
    {
    }

    private void Start()
    {
        RaceManager.Instance.OnRaceFinishedEvent += new RaceManager.RaceFinishedDelegate(OkRaceJustFinished);
    }

    /// <summary>
    /// Called by RaceManager when the race ends. A win plays the popup sound and goes to the
    /// level-up flow. A loss removes one life before showing the lost menu.
    /// </summary>
    public void OkRaceJustFinished(bool IsPlayerAWinner)
    {
        if (IsPlayerAWinner)
        {
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_WIN_POPUP);
            ActivateLevelFinishedMenus();
        }
        else {

            LivesController.Instance.LoseLife();
            ActivateLevelLostMenus();
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        
        // The player branch and the NPC branch are separate checks, so an object with the player
        // tag only takes the first path.
        if (other.CompareTag(GameConstants.PLAYER_OBJ_TAG) && !pointReached)
        {
            pointReached = true;
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PODUIM_SOUND);

            // Any state other than IN_PROGRESS also makes LevelManager reset the menus. It stops
            // the NPC finish notifications further down.
            LevelManager.Instance.CurrentGameState = GameConstants.GameStates.LEVELING_UP;
            int position = RaceManager.Instance.ClaimWinPosition(other.gameObject.transform);

            // Take control away from the player
            PlayerManager.Instance.TakeControlFromPlayer();
        }

        if (other.CompareTag(GameConstants.NPC_OBJ_TAG))
        {
			// The instance id concatenated with empty strings gives the string key kept in
			// achievedIds.
			if(!achievedIds.Contains("" + other.gameObject.GetInstanceID() + ""))
			{
				MoveableEntity entity = other.gameObject.GetComponent<MoveableEntity>();
				entity.finishedRace = true;
				
				int position = RaceManager.Instance.ClaimWinPosition(other.gameObject.transform);
				entity.racePosition = position;
				
				achievedIds.Add("" + other.gameObject.GetInstanceID() + "");
				
				// Finish notifications for other racers are queued only while the race is in
				// progress. Once the player has crossed and the state is LEVELING_UP, later NPC
				// finishes are not announced.
				if (LevelManager.Instance.CurrentGameState == GameConstants.GameStates.IN_PROGRESS)
				{
					LevelManager.Instance.Menus.Notifications.QueueNotification(GameConstants.NotificationReason.OTHER_SPERM_FINISHED_RACE, entity.transform);
				}
			}
		}
    }

    private void ActivateLevelFinishedMenus()
    {
        LevelManager.Instance.CurrentLevel.NotifyLevelFinished(this, null);

        achievedIds.Clear();
        StartCoroutine(WaitForTimeAndShowWinPopup(1));
    }

    private void ActivateLevelLostMenus() 
    {
        // must be called before asynchronous code - otherwise will get wrong reason-of-losing
        Level.LosingReasonEnum losingReason = LevelManager.Instance.CurrentLevel.LosingReason;
  
        float delay = 0;

        // Acid_Hit and Energy_Drain wait 2 seconds before the lost menu, and every other losing
        // reason waits 1.1 seconds.
        if (losingReason == Level.LosingReasonEnum.Acid_Hit || losingReason == Level.LosingReasonEnum.Energy_Drain)
        {
            delay = 2;
        }
        else
        {
            delay = 1.1f;
        }

        StartCoroutine(WaitForTimeAndShowLoosePopup(delay));
        
        AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_LOOSE_POPUP);
        achievedIds.Clear();
    }

    private IEnumerator WaitForTimeAndShowLoosePopup(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        StartCoroutine(LevelManager.Instance.Menus.ShowLevelLostMenu());
        // Cleared again after the wait, because NPCs can still cross the line during the delay.
        achievedIds.Clear();
    }

    private IEnumerator WaitForTimeAndShowWinPopup(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);

        int totalSugars = LevelManager.Instance.CurrentLevel.totalLevelSugars;
        int levelNumber = Application.loadedLevel;


        // Application.loadedLevel is the build index of the current scene. Index 11 shows the
        // game-finished dialog, and any other index shows the level-up menu with the level's total
        // sugars.
        if (levelNumber == 11)
        {
            StartCoroutine(LevelManager.Instance.Menus.ShowGameFinishedDialog());
        }
        else
        {           
            StartCoroutine(LevelManager.Instance.Menus.ShowLevelUpMenu(totalSugars));
        }
    }
}
