/*
 * Keeps one persistent sound manager whose static fields hold every game clip and four looping or
 * reusable AudioSources. Static entry points create the manager on first use. Adding the component
 * runs Awake at once, which copies the clips from the WebSoundUrls component on the WebSoundLoader
 * resource prefab and adds the sources. One-shot event sounds play at the world origin. Swim loops
 * are swapped by player state, and scene loads switch between menu music and race music. The flags
 * created, playMusic and inMenu are shared by every static method and decide which source plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Facebook.MiniJSON;

public class WebSoundManager : MonoBehaviour
{
	
	public static WebSoundManager instance;
	
	public static AudioClip countdownClip;
	
	public static AudioClip raceStartClip;

    public static AudioClip eatsugarClip;

    public static AudioClip speed_boost;
    public static AudioClip energy_depleted;

    public static AudioClip virus_green_burst;
    public static AudioClip virus_green_seen;

    public static AudioClip virus_yellow_burst;
    public static AudioClip virus_yellow_seen;
    public static AudioClip virus_red_burst;
    public static AudioClip virus_red_seen;

    public static AudioClip medalFirstClip;
    public static AudioClip medalSecondClip;
    public static AudioClip medalThirdClip;
    public static AudioClip medalFourthClip;
    public static AudioClip medalFifthClip;

    public static AudioClip acidWallImpactClip;

    public static AudioClip energyLowClip;

    public static AudioClip selectSoundClip;

    public static AudioClip acidPondPopClip;
    public static AudioClip acidPondImpactClip;

    public static AudioClip playerDeathClip;

    public static AudioClip playerInjuredClp;

    public static AudioClip medalBetterClip;
    public static AudioClip medalWorseClip;

    public static AudioClip podumSoundClip;

    public static AudioClip spermImpactClip;

    public static AudioClip blingClip;

    public static AudioClip spermIdelClip;
    static AudioSource spermIdelAudioSource;


    public static AudioClip spermSheildPowerUpClip;

    public static AudioClip energyIncreaseClip;
    public static AudioClip energyCuredClip;

    public static AudioClip wbcAttackClip;

    public static AudioClip wbcIdelClip;

    public static AudioClip spermDieClip;

    public static AudioClip losePopupClip;
    public static AudioClip winPopupClip;
	
	public static AudioClip menuMusic;

    public static AudioClip mainMusic1;
    public static AudioClip mainMusic2;
    public static AudioClip mainMusic3;

    public static AudioClip ambientMusic1;
    public static AudioClip ambientMusic2;
    public static AudioClip ambientMusic3;

    public static AudioClip swimNormal;
    public static AudioClip swimFast;
    public static AudioClip swimSick;
	
	static AudioSource menuMusicAudioSource;

    static AudioSource mainMusicAudioSource;

    static AudioSource swimAudioSource;


	
	/// <summary>
	/// Set by the first Awake and never cleared; the static methods use it to decide whether a
	/// manager must be built.
	/// </summary>
	static bool created = false;
	/// <summary>
	/// Records that menu music was asked for, so a manager created by PlayMenuSound starts that
	/// music at the end of StartUpThings.
	/// </summary>
	static bool playMainMenuMusicForOnce;
	
	/// <summary>
	/// Music on or off, read from the saved setting at startup. It gates menu and race music only;
	/// one-shots and swim loops check the sound setting instead.
	/// </summary>
	static bool playMusic = true;
	/// <summary>
	/// True while a menu scene is loaded (build index below 2). It chooses which track EnableMusic
	/// plays.
	/// </summary>
	static bool inMenu = true;

	
	void Awake()
	{
		if (!created)
		{
			// The first manager survives scene loads, so the static AudioSources it owns stay
			// valid across scenes.
			DontDestroyOnLoad(gameObject);
			created = true;

		}
		else
		{
			Destroy(gameObject);
			// A duplicate leaves the static sources with the survivor.
			return;
		}

        if (created)
        {
           StartUpThings();
        }
	}
	
	void StartUpThings()
	{
		// Must run before the sources are built, because the final check in this method reads it.
		playMusic = PersistanceManager.Instance.IsPlayMusic();
		// The prefab is only loaded here, not instantiated. Its component just supplies the clip
		// references.
		GameObject go = Resources.Load("WebSoundLoader") as GameObject;
		
		WebSoundUrls webSoundUrlsComp = go.GetComponent<WebSoundUrls>();
		
		countdownClip = webSoundUrlsComp.countdownClip;
		raceStartClip = webSoundUrlsComp.raceStartClip;
		eatsugarClip = webSoundUrlsComp.eatsugarClip;

        speed_boost = webSoundUrlsComp.speed_boost;
        energy_depleted = webSoundUrlsComp.energy_depleted;

        virus_green_burst = webSoundUrlsComp.virus_green_burst;
        virus_green_seen = webSoundUrlsComp.virus_green_seen;

        virus_yellow_burst = webSoundUrlsComp.virus_yellow_burst;
        virus_yellow_seen = webSoundUrlsComp.virus_yellow_seen;
        virus_red_burst = webSoundUrlsComp.virus_red_burst;
        virus_red_seen = webSoundUrlsComp.virus_red_seen;

        medalFirstClip = webSoundUrlsComp.medalFirstClip;
        medalSecondClip = webSoundUrlsComp.medalSecondClip;
        medalThirdClip = webSoundUrlsComp.medalThirdClip;
        medalFourthClip = webSoundUrlsComp.medalFourthClip;
        medalFifthClip = webSoundUrlsComp.medalFifthClip;

        acidWallImpactClip = webSoundUrlsComp.acidWallImpactClip;

        energyLowClip = webSoundUrlsComp.energyLowClip;

        selectSoundClip = webSoundUrlsComp.selectSoundClip;

        acidPondPopClip = webSoundUrlsComp.acidPondPopClip;

        acidPondImpactClip = webSoundUrlsComp.acidPondImpactClip;

        playerDeathClip = webSoundUrlsComp.playerDeathClip;

        playerInjuredClp = webSoundUrlsComp.playerInjuredClp;

        medalBetterClip = webSoundUrlsComp.medalBetterClip;
        medalWorseClip = webSoundUrlsComp.medalWorseClip;

        podumSoundClip = webSoundUrlsComp.podumSoundClip;

        spermImpactClip = webSoundUrlsComp.spermImpactClip;

        blingClip = webSoundUrlsComp.blingClip;

        spermIdelClip = webSoundUrlsComp.spermIdelClip;
        // A dedicated source lets SPERM_IDEL restart this clip rather than overlap copies of it.
        spermIdelAudioSource = gameObject.AddComponent<AudioSource>();
        spermIdelAudioSource.clip = spermIdelClip;

        spermSheildPowerUpClip = webSoundUrlsComp.spermSheildPowerUpClip;

        energyIncreaseClip = webSoundUrlsComp.energyIncreaseClip;
        energyCuredClip = webSoundUrlsComp.energyCuredClip;

        wbcAttackClip = webSoundUrlsComp.wbcAttackClip;

        wbcIdelClip = webSoundUrlsComp.wbcIdelClip;

        ambientMusic1 = webSoundUrlsComp.ambientMusic1;
        ambientMusic2 = webSoundUrlsComp.ambientMusic2;
        ambientMusic3 = webSoundUrlsComp.ambientMusic3;

        mainMusic1 = webSoundUrlsComp.mainMusic1;
        mainMusic2 = webSoundUrlsComp.mainMusic2;
        mainMusic3 = webSoundUrlsComp.mainMusic3;

        spermDieClip = webSoundUrlsComp.spermDieClip;

        losePopupClip = webSoundUrlsComp.losePopupClip;
        winPopupClip = webSoundUrlsComp.winPopupClip;

        mainMusicAudioSource = gameObject.AddComponent<AudioSource>();
        // The race music source is looped with mainMusic1; the other main and ambient clips are
        // only stored.
        mainMusicAudioSource.clip = mainMusic1;
        mainMusicAudioSource.loop = true;

		menuMusic = webSoundUrlsComp.menuMusic;
		
		menuMusicAudioSource = gameObject.AddComponent<AudioSource>();
		menuMusicAudioSource.clip = menuMusic;
		menuMusicAudioSource.loop = true;


        swimNormal = webSoundUrlsComp.swimNormal;
        swimFast = webSoundUrlsComp.swimFast;
        swimSick = webSoundUrlsComp.swimSick;

        // No clip is set here; HandleSwimSounds assigns one on the first non-NONE state.
        swimAudioSource = gameObject.AddComponent<AudioSource>();
        swimAudioSource.loop = true;
		
		
        // Covers PlayMenuSound being called before any manager existed: the request flag was set
        // first, so the music starts once the source exists.
        if(playMainMenuMusicForOnce && playMusic)
		{
			PlayMenuSoundActual();
		}
	}
	

	
	/// <summary>
	/// Records the request and makes sure a manager exists; a new manager plays at the end of
	/// StartUpThings, an existing one plays now while in a menu.
	/// </summary>
	public static void PlayMenuSound()
	{
		playMainMenuMusicForOnce = true;
		// With no manager yet, creation finishes synchronously inside this call and StartUpThings
		// plays the music. An existing manager plays only when music is on and a menu is showing.
		if(!created)
		{
			CreateAndAttachToScene();
		}
		else if(playMusic && inMenu)
		{
			PlayMenuSoundActual();
		}
	}
	
	IEnumerator PlayMusicMenu()
    {
        // Waits 0.1 s before starting the menu track.
        yield return new WaitForSeconds(0.1f);
		PlayMenuSoundActual();
    }
	
	
	static void PlayMenuSoundActual()
	{
		// Returning while playing keeps repeat calls from restarting the track from the beginning.
		if(menuMusicAudioSource.isPlaying)
		{
			return;
		}
		menuMusicAudioSource.Play();
	}

    /// <summary>
    /// Plays the music of where the game is: the menu track in a menu, the race track in a race.
    /// </summary>
    public static void EnableMusic()
    {
        playMusic = true;
        if (inMenu)
        {
            PlayMenuSoundActual();
        }
        else
        {
            // Play restarts the race track from its start even if it was already playing.
            mainMusicAudioSource.Play();
        }
    }

    public static void DisableMusic()
    {
        playMusic = false;
        // Both tracks stop; swim loops and one-shots keep following the separate sound setting.
        menuMusicAudioSource.Stop();
        mainMusicAudioSource.Stop();
    }
	
	static void CheckCameraListner()
	{
		// PlayClipAtPoint is only heard through an AudioListener, so the main camera gets one if
		// it lacks it.
		Camera camera = Camera.main;
		
		if(camera!=null && camera.GetComponent<AudioListener>()==null)
		{
			camera.gameObject.AddComponent<AudioListener>();
		}
		
	}
	
	static void CreateAndAttachToScene()
	{
		GameObject managerObject = new GameObject("DontDestroyMe");
		
		// AddComponent runs the new component's Awake immediately, so created is true and all
		// clips and sources are set before the caller goes on.
		instance = managerObject.AddComponent<WebSoundManager>();
	}

    /// <summary>
    /// Plays a one-shot clip for a game event. It is silent when sounds are off, and creates
    /// the manager on first use.
    /// </summary>
    public static void PlaySoundEvent(GameConstants.GAME_SOUNDS soundEvent)
    {
		// With sounds turned off, the call returns before a manager is created.
		if(!PersistanceManager.Instance.IsPlaySound())
		{
			return;
		}
		
		if(!created)
		{
			CreateAndAttachToScene();
		}

        CheckCameraListner();
		
		int rand = UnityEngine.Random.Range(0,2);

        switch (soundEvent)
        {
            case GameConstants.GAME_SOUNDS.RACE_COUNT_DOWN:
                // Every one-shot is placed at the world origin rather than at the event's
                // position.
                AudioSource.PlayClipAtPoint(countdownClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.RACE_START:
                AudioSource.PlayClipAtPoint(raceStartClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.SUGAR_TAKEN_SOUND:
                AudioSource.PlayClipAtPoint(eatsugarClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.SPEED_BOOST:
                AudioSource.PlayClipAtPoint(speed_boost, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ENERGY_DEPLEATED:
                AudioSource.PlayClipAtPoint(energy_depleted, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.GREEN_VIRUS_SEEN:
                AudioSource.PlayClipAtPoint(virus_green_seen, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.GREEN_VIRUS_EXPLODE:
                AudioSource.PlayClipAtPoint(virus_green_burst, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN:
                AudioSource.PlayClipAtPoint(virus_red_seen, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.RED_VIRUS_EXPLODE:
                AudioSource.PlayClipAtPoint(virus_red_burst, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN:
                AudioSource.PlayClipAtPoint(virus_yellow_seen, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.YELLOW_VIRUS_EXPLODE:
                AudioSource.PlayClipAtPoint(virus_yellow_burst, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.WB_SEEN:
                AudioSource.PlayClipAtPoint(virus_green_seen, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                // WB_SEEN plays the same clip as GREEN_VIRUS_SEEN.
                break;

            case GameConstants.GAME_SOUNDS.WB_ATTACK:
                AudioSource.PlayClipAtPoint(wbcAttackClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ACID_POND_IDLE:
                // ACID_POND_IDLE and ACID_POND_POP both play acidPondPopClip.
                AudioSource.PlayClipAtPoint(acidPondPopClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ACID_POND_IMPACT:
                AudioSource.PlayClipAtPoint(acidPondImpactClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.PLAYER_DIE_POPUP:
                // The three popup sounds play only once StartUpThings has built the music source,
                // that is, once a manager has fully started.
                if (mainMusicAudioSource != null)
                {
                    AudioSource.PlayClipAtPoint(spermDieClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                }
                break;

            case GameConstants.GAME_SOUNDS.PLAYER_LOOSE_POPUP:
                if (mainMusicAudioSource != null)
                {
                    AudioSource.PlayClipAtPoint(losePopupClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                }
                break;

            case GameConstants.GAME_SOUNDS.PLAYER_WIN_POPUP:
                if (mainMusicAudioSource != null)
                {
                    AudioSource.PlayClipAtPoint(winPopupClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                }
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_FIRST:
                AudioSource.PlayClipAtPoint(medalFirstClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_SECOND:
                AudioSource.PlayClipAtPoint(medalSecondClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_THIRD:
                AudioSource.PlayClipAtPoint(medalThirdClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_FORTH:
                AudioSource.PlayClipAtPoint(medalFourthClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_FIFTH:
                AudioSource.PlayClipAtPoint(medalFifthClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ACID_WALL_IMPACT:
                AudioSource.PlayClipAtPoint(acidWallImpactClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ENERGY_LOW:
                AudioSource.PlayClipAtPoint(energyLowClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.UI_SELECT:
                AudioSource.PlayClipAtPoint(selectSoundClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ACID_POND_POP:
                AudioSource.PlayClipAtPoint(acidPondPopClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.PLAYER_DEATH:
                AudioSource.PlayClipAtPoint(playerDeathClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.PLAYER_INJURED:
                AudioSource.PlayClipAtPoint(playerInjuredClp, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_BETTER:
                AudioSource.PlayClipAtPoint(medalBetterClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.MEDAL_WORSE:
                AudioSource.PlayClipAtPoint(medalWorseClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.PODUIM_SOUND:
                AudioSource.PlayClipAtPoint(podumSoundClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.SPERM_IMPACT:
                AudioSource.PlayClipAtPoint(spermImpactClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.BLING:
                AudioSource.PlayClipAtPoint(blingClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.SPERM_IDEL:
                // Stopping first makes Play start the clip from the beginning on each event
                // instead of being ignored or layered.
                spermIdelAudioSource.Stop();
                spermIdelAudioSource.Play();
                break;

            case GameConstants.GAME_SOUNDS.SPERM_SHIELD_POWERUP:
                AudioSource.PlayClipAtPoint(spermSheildPowerUpClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.ENERGY_INCREASE:
                AudioSource.PlayClipAtPoint(energyIncreaseClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;

            case GameConstants.GAME_SOUNDS.CURED_FROM_VIRUS:
                AudioSource.PlayClipAtPoint(energyCuredClip, new UnityEngine.Vector3(0.0f, 0.0f, 0.0f));
                break;


        }
    }

    public static void StopPlayingSound(GameConstants.GAME_SOUNDS soundEvent)
    {
    }

    public static void HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE swimingState)
    {
        // Before a manager has started there is no source, so the call does nothing.
        if (swimAudioSource == null || !PersistanceManager.Instance.IsPlaySound())
            return;

        // NONE stops the loop and keeps the last clip, so a later call with the same state resumes
        // through the first branch of its block.
        if (swimingState == GameConstants.PLAYER_SWIM_STATE.NONE)
        {
            swimAudioSource.Stop();
            return;
        }

        if (swimingState == GameConstants.PLAYER_SWIM_STATE.FAST)
        {
            // Play starts the clip from the beginning again, so it is called only when the loop
            // stopped or the clip changes; an unchanged state leaves the playing loop alone.
            if (swimAudioSource.clip == swimFast && !swimAudioSource.isPlaying)
            {
                swimAudioSource.Play();
                return;
            }
            else if (swimAudioSource.clip != swimFast)
            {
                swimAudioSource.clip = swimFast;
                swimAudioSource.Play();
                return;
            }
        }

        // Same rule as FAST: a matching clip that is playing falls through every branch untouched.
        if (swimingState == GameConstants.PLAYER_SWIM_STATE.SICK)
        {
            if (swimAudioSource.clip == swimSick && !swimAudioSource.isPlaying)
            {
                swimAudioSource.Play();
                return;
            }
            else if (swimAudioSource.clip != swimSick)
            {
                swimAudioSource.clip = swimSick;
                swimAudioSource.Play();
                return;
            }
        }

        if (swimingState == GameConstants.PLAYER_SWIM_STATE.NORMAL)
        {
            if (swimAudioSource.clip == swimNormal && !swimAudioSource.isPlaying)
            {
                swimAudioSource.Play();
                return;
            }
            else if (swimAudioSource.clip != swimNormal)
            {
                swimAudioSource.clip = swimNormal;
                swimAudioSource.Play();
                return;
            }
        }
    }
	
	void OnLevelWasLoaded (int level)
	{
		// Unity passes the build index of the scene just loaded.
		LevelChanged(level);
	}
	
	void LevelChanged(int levelNumber)
	{
		bool playAudio =  false;

        // With music off, the method returns before touching inMenu, so inMenu keeps the value
        // from the last load that had music on.
        if (!playMusic)
        {
            return;
        }

        // Build indices 0 and 1 count as menus, and 2 and above as races. Loading index 3 from a
        // menu stops the menu track and starts the race track from the beginning.
        if (levelNumber >= 2)
        {
            if (inMenu)
            {
                inMenu = false;
                menuMusicAudioSource.Stop();
            }

            // Stop then Play restarts the race track on every race load, including one race
            // following another.
            mainMusicAudioSource.Stop();
            mainMusicAudioSource.Play();
        }
        else
        {
			
            // Going from menu to menu changes nothing, so the menu track keeps playing without a
            // restart.
            if (!inMenu)
            {
                inMenu = true;
                mainMusicAudioSource.Stop();
                menuMusicAudioSource.Play();
            }
        }
		
		
	}
}
