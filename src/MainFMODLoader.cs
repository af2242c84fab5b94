/*
 * Keeps one long-lived FMOD Studio audio controller across scene loads and sends the game's sound
 * requests to it. Start runs its loading work once per application, guarded by a static flag. It
 * fetches the menu, gameplay and ambience music plus eight persistent effect instances, then picks
 * the music for the loaded scene. After each scene load, OnLevelWasLoaded plays menu music for
 * scenes 0 and 1 and gameplay plus ambience music for scene 2 onward. Every frame, Update moves
 * the held instances to the camera and drives the gameplay and ambience parameters. The static
 * PlaySoundEvent, StopPlayingSound and HandleSwimSounds let other code fire one-shots and start or
 * stop the held instances, gated by PersistanceManager settings.
 */
using UnityEngine;
using FMOD.Studio;
using System.Collections;
using System.Collections.Generic;

public class MainFMODLoader : MonoBehaviour {
	/// <summary>
	/// Points to the first component created; Awake destroys the GameObject of any later one.
	/// </summary>
	static MainFMODLoader instance = null;
	/// <summary>
	/// Static, so it stays true across scene loads and is shared by every component, including ones
	/// made by CreateAndAttachToScene.
	/// </summary>
	private static bool bankAlreadyLoaded = false;
	private static FMOD_StudioSystem soundSystem = null;
	private static EventInstance menuMusic;
	private static EventInstance gamePlayMusic;
	private static EventInstance ambientMusic;
	/// <summary>
	/// Maps the eight persistent effect sounds to their instances. It is filled only in Start and
	/// is empty until then, which HandleSwimSounds and the ContainsKey checks rely on.
	/// </summary>
	private static Dictionary<GameConstants.GAME_SOUNDS, EventInstance> liveInstances = new Dictionary<GameConstants.GAME_SOUNDS, EventInstance>();
	/// <summary>
	/// Holds the same instances as liveInstances as a list, so Update can reposition them,
	/// StopAllOtherMusic can stop them and OnApplicationQuit can release them by index.
	/// </summary>
	private static List<EventInstance> sinkedPositionEvents = new List<EventInstance>();
	/// <summary>
	/// Every instance is placed at this camera, and it carries the FMOD_Listener. A null value
	/// makes Prepare and PlaySoundEvent set it up again.
	/// </summary>
	private static Camera cashedCamera = null;
	/// <summary>
	/// True while scene 0 or 1 is shown. It starts true, so the first menu scene needs no switch in
	/// LevelChanged.
	/// </summary>
	private static bool inMenu = true;
	/// <summary>
	/// Set by RACE_START in PlaySoundEvent and cleared by LevelChanged; while it is true, Update
	/// raises ambientProgress.
	/// </summary>
	public static bool changeAmbient = false;
	/// <summary>
	/// Ambience intensity from 0 to 1. Update raises it, and it is reset to 0 whenever the ambience
	/// restarts.
	/// </summary>
	private static float ambientProgress = 0;
	private static bool playMusic = true;
	/// <summary>
	/// Unlike the static state above, these belong to each component. AssingLevelLength fills them,
	/// and Update uses them to turn the player's x into a fraction of the level; a length of zero
	/// turns that calculation off.
	/// </summary>
	private float currentLevelLength = 0;
	private float initialPlayerPosition = 0;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		// The first component becomes the instance, and a later one has its GameObject destroyed.
		// Unity defers that destroy to the end of the frame, so the lines below still run for the
		// duplicate.
		if (!instance) {
			instance = this;
		} else {
			DestroyObject(this.gameObject);
		}
		DontDestroyOnLoad(this.gameObject);	
		// Runs in every Awake, a duplicate's included, so the current camera has an FMOD_Listener
		// before any Start.
		SetUpCamera();
	}
	
	void Start() {
		// Only the first component to reach Start loads events; later ones stop here, so the Add
		// calls below never meet an existing key.
		if (bankAlreadyLoaded) {
			return;
		} else {
			bankAlreadyLoaded = true;
		}
		DontDestroyOnLoad(gameObject);
		// Same camera lookup as SetUpCamera but without adding the listener; when no camera is
		// tagged main, it falls back to an object named Camera.
		cashedCamera = Camera.main;
		if (cashedCamera == null) {
			cashedCamera = GameObject.Find("Camera").transform.camera;
		}
		//Creating a sound system instance
		soundSystem = FMOD_StudioSystem.instance;
		// Keeps the FMOD system object alive across scenes alongside this one, since every
		// instance fetched below comes from it.
		DontDestroyOnLoad(soundSystem.gameObject);
		
		// Load all the sound events
		menuMusic = FMOD_StudioSystem.instance.GetEvent("event:/mx/menu");
		gamePlayMusic = FMOD_StudioSystem.instance.GetEvent("event:/mx/gameplay");
		ambientMusic = FMOD_StudioSystem.instance.GetEvent("event:/sx/ambience/ambience");

		//sperm_swim_normal
		EventInstance initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/sperm/swim_normal");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.SWIM_NORMAL, initEvent);
		
		//sperm_swim_sick
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/sperm/swim_sick");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.SWIM_SICK, initEvent);
		
		//sperm_swim_fast
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/sperm/swim_fast");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.SWIM_FAST, initEvent);
		
		//enemies_wbc_idle
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/enemies/wbc_idle");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.WB_SEEN, initEvent);
		
		//environment_acidpond_idle
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/environment/acidpond_idle");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.ACID_POND_IDLE, initEvent);
		
		//enemies_virus_red_idle
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/enemies/virus_red_idle");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN, initEvent);
		
		//enemies_virrus_yellow_idle
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/enemies/virus_yellow_idle");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN, initEvent);
		
		//enemies_virus_green_idle
		initEvent = FMOD_StudioSystem.instance.GetEvent("event:/sx/enemies/virus_green_idle");
		if(!sinkedPositionEvents.Contains(initEvent)) {
			sinkedPositionEvents.Add(initEvent);
		}
		liveInstances.Add(GameConstants.GAME_SOUNDS.GREEN_VIRUS_SEEN, initEvent);
		
		//Setting the music boolean to stop music if it should be
		playMusic = PersistanceManager.Instance.IsPlayMusic();
		// Starts menu music first. LevelChanged then stops it if the scene is 2 or higher, because
		// inMenu is still true at this point.
		PlayMenuSound();
		int level = Application.loadedLevel;
		LevelChanged(level);
		StartCoroutine(AssingLevelLength());
	}

	/// <summary>
	/// StartPlayingMusic does not read playMusic, so calling it before the flag is set gives the
	/// same result.
	/// </summary>
	public static void EnableMusic() {
		MainFMODLoader.StartPlayingMusic();
		playMusic = true;
	}

	/// <summary>
	/// Stops the three music instances and resets their parameters to the values LevelChanged sets
	/// before a start, so re-enabling begins from calm ambience with no outcome state. The
	/// persistent effect instances are left as they are.
	/// </summary>
	public static void DisableMusic() {

		gamePlayMusic.stop();
		gamePlayMusic.setParameterValue("die", 0);
		gamePlayMusic.setParameterValue("lose", 0);
		gamePlayMusic.setParameterValue("win", 0);
		gamePlayMusic.setParameterValue("progress", 0);
		ambientProgress = 0;
		ambientMusic.stop();
		ambientMusic.setParameterValue("Progress", 0);
		menuMusic.stop();
		playMusic = false;
	}

	/// <summary>
	/// Called from Awake, OnLevelWasLoaded, Prepare and PlaySoundEvent. The listener is added only
	/// when the camera lacks one, so repeated calls do not stack listeners.
	/// </summary>
	private static void SetUpCamera() {
		cashedCamera = Camera.main;
		if (cashedCamera == null) {
			cashedCamera = GameObject.Find("Camera").transform.camera;
		}
	
		if (cashedCamera.gameObject.GetComponent<FMOD_Listener>() == null) {
			cashedCamera.gameObject.AddComponent<FMOD_Listener>();
		}
	}

	/// <summary>
	/// Runs on the surviving component after each scene load: first the music switch, then the new
	/// scene's camera, then a fresh level-length read.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		LevelChanged(level);
		SetUpCamera();
		StartCoroutine(AssingLevelLength());
	}

	//Called to start, stop or change the music between the levels
	private void LevelChanged(int levelNumber) {
		// Cleared before the playMusic check, so the ambience ramp stops at every scene change
		// even with music off. With music off, inMenu keeps its old value, and StartPlayingMusic
		// later works it out from the loaded scene.
		changeAmbient = false;
		if (!playMusic) {
			return;
		}
		if (levelNumber >= 2) {
			if (inMenu) {
				inMenu = false;
				menuMusic.stop();
			}
			//Just for the demo - stoping music and environmental
			StopAllOtherMusic();
			// Gameplay music is stopped and its parameters zeroed before it starts. Each level
			// therefore begins at progress 0 with die, lose and win cleared, even if the previous
			// level ended on one of them.
			gamePlayMusic.stop();
			gamePlayMusic.setParameterValue("die", 0);
			gamePlayMusic.setParameterValue("lose", 0);
			gamePlayMusic.setParameterValue("win", 0);
			gamePlayMusic.setParameterValue("progress", 0);
			gamePlayMusic.start();
			// Resetting the maxAmbiance level to be started as calm
			ambientProgress = 0;
			ambientMusic.stop();
			ambientMusic.setParameterValue("Progress", 0);
			ambientMusic.start();
		} else {
			// A move from one menu scene to another needs nothing, so the menu music keeps playing
			// without a restart.
			if (!inMenu) {
				inMenu = true;
				//Just for the demo - stoping music
				StopAllOtherMusic();
				gamePlayMusic.stop();
				ambientMusic.stop();
				menuMusic.start();
			}
		}
	}

	/// <summary>
	/// Branches like LevelChanged but reads the loaded scene itself. It also has one more case:
	/// when inMenu is already true, the menu music is started again, because DisableMusic stopped
	/// it without changing inMenu.
	/// </summary>
	private static void StartPlayingMusic() {
		int level = Application.loadedLevel;
		if (level >= 2) {
			if (inMenu) {
				inMenu = false;
				menuMusic.stop();
			}
			//Just for the demo - stoping music and environmental
			StopAllOtherMusic();
			gamePlayMusic.stop();
			gamePlayMusic.setParameterValue("die", 0);
			gamePlayMusic.setParameterValue("lose", 0);
			gamePlayMusic.setParameterValue("win", 0);
			gamePlayMusic.setParameterValue("progress", 0);
			gamePlayMusic.start();
			// Resetting the maxAmbiance level to be started as calm
			ambientProgress = 0;
			ambientMusic.stop();
			ambientMusic.setParameterValue("Progress", 0);
			ambientMusic.start();
			
		} else {
			if (!inMenu) {
				inMenu = true;
				//Just for the demo - stoping music
				StopAllOtherMusic();
				gamePlayMusic.stop();
				ambientMusic.stop();
				menuMusic.start();
			}
			else {
				menuMusic.start();
			}
		}
	}

	// Stop all playing instances
	private static void StopAllOtherMusic() {
		// Touches only the persistent effect instances; callers stop the three music instances
		// themselves.
		for(int i=0;i<sinkedPositionEvents.Count;++i) {
			sinkedPositionEvents[i].stop();
		}
	}

	/// <summary>
	/// Reads only after the end of the current frame. It then takes the level length and the
	/// player's starting x as the zero point for Update's progress fraction; with no player, the
	/// previous starting x is kept.
	/// </summary>
	IEnumerator AssingLevelLength() {
		yield return new WaitForEndOfFrame();
		currentLevelLength = LevelManager.Instance.CurrentLevel.LevelLength;
		if (PlayerManager.Instance.GetPlayer() != null) {
		    initialPlayerPosition = PlayerManager.Instance.GetPlayer().position.x;
		}
	}

	/// <summary>
	/// Builds a new host object. AddComponent runs the new component's Awake at once, while its
	/// Start, which loads the events, runs on a later frame.
	/// </summary>
	private static void CreateAndAttachToScene() {
		GameObject go = new GameObject("DontDestroyMe");
		go.AddComponent<MainFMODLoader>();
	}

	/// <summary>
	/// The null check covers calls made before Start has fetched menuMusic; with music off or
	/// outside the menu scenes, nothing happens.
	/// </summary>
	public static void PlayMenuSound() {
		if (playMusic && inMenu && menuMusic != null) {
			menuMusic.start();
		}
	}

	//Setting the world PPosition to the Fmod position
	void Update() {
		// Every music and effect instance gets the camera's position and orientation, so all are
		// heard at the listener.
		_3D_ATTRIBUTES _3dAttributes = UnityUtil.to3DAttributes(cashedCamera.transform.gameObject);
		if (menuMusic != null) {
			menuMusic.set3DAttributes(_3dAttributes);
		}
		if (gamePlayMusic != null) {
			gamePlayMusic.set3DAttributes(_3dAttributes);
		}
		if (ambientMusic != null) {
			ambientMusic.set3DAttributes(_3dAttributes);
		}
		// Skipped until AssingLevelLength sets a positive length. With start x 10 and length 300,
		// a player at 120 gives 110 / 300 ≈ 0.37, so PROGRESS_SMALL becomes 0.33; at x 220 the
		// fraction is 0.7 and it becomes 0.66. Below 0.33 nothing is written.
		if (currentLevelLength > 0 && PlayerManager.Instance.GetPlayer() != null) {
			//Calculating the player position
			float playerRelativePosition = PlayerManager.Instance.GetPlayer().position.x - initialPlayerPosition;
			float playerNormalizedPosition = playerRelativePosition / currentLevelLength;
			if (playerNormalizedPosition >= 0.66f) {
				gamePlayMusic.setParameterValue(GameConstants.PROGRESS_SMALL, 0.66f);
			} else if (playerNormalizedPosition >= 0.33f) {
				gamePlayMusic.setParameterValue(GameConstants.PROGRESS_SMALL, 0.33f);
			}
		}
		for(int i=0;i<sinkedPositionEvents.Count;++i) {
			sinkedPositionEvents[i].set3DAttributes(_3dAttributes);
		}
		if (changeAmbient) {
			// Adds half the frame time, so a ramp from 0 reaches the cap of 1 after about two
			// seconds with changeAmbient true.
			ambientProgress += Time.deltaTime / 2;
			if (ambientProgress >= 1){
				ambientProgress = 1;
			}
			ambientMusic.setParameterValue(GameConstants.PROGRESS_CAP,
			                               ambientProgress);
		}
	}

	private static void StopMenuMusic() {
		menuMusic.stop();
	}

	//Releasing all unused events
	void OnApplicationQuit() {
		// Each music field is set to null after release, so the null checks elsewhere skip it; the
		// list keeps its length with null entries.
		if (menuMusic != null) {
			menuMusic.release();
			menuMusic = null;
		}
		if (gamePlayMusic != null) {
			gamePlayMusic.release();
			gamePlayMusic = null;
		}
		if (ambientMusic != null) {
			ambientMusic.release();
			ambientMusic = null;
		}
		for(int i=0;i<sinkedPositionEvents.Count;++i) {
			sinkedPositionEvents[i].release();
			sinkedPositionEvents[i] = null;
		}
	}

	/// <summary>
	/// Reports the menu music state. A missing or invalid instance, or any result other than OK,
	/// reads as STOPPED.
	/// </summary>
	PLAYBACK_STATE getPlaybackState()
	{
		if (menuMusic == null || !menuMusic.isValid())
		{
			return PLAYBACK_STATE.STOPPED;
		}
		PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
		if (ERRCHECK(menuMusic.getPlaybackState(out state)) == FMOD.RESULT.OK)
		{
			return state;
		}
		return PLAYBACK_STATE.STOPPED;
	}

	/// <summary>
	/// Passes the result to UnityUtil.ERRCHECK and returns it unchanged, so the caller can still
	/// compare it with OK.
	/// </summary>
	private FMOD.RESULT ERRCHECK(FMOD.RESULT result)
	{
		UnityUtil.ERRCHECK(result);
		return result;
	}

	/// <summary>
	/// Lets other code make sure a camera and a loader exist before sounds are needed; it acts only
	/// while no camera is cached.
	/// </summary>
	public static void Prepare() {
		if (cashedCamera == null) {
			SetUpCamera();
			CreateAndAttachToScene();
		}
	}
	//Creates the event and plays it; This is the best way to play a OneShot event
	public static void PlaySoundEvent(GameConstants.GAME_SOUNDS soundEvent) {
		//Don't play the sound if not allowed
		if (!PersistanceManager.Instance.IsPlaySound()) {
			return;
		}
		// Same setup as Prepare. The one-shot cases need only the camera position, so they play on
		// this call even before the new loader's Start has run.
		if (cashedCamera == null) {
			SetUpCamera();
			CreateAndAttachToScene();
		}
		switch (soundEvent) {

			// SEEN and ACID_POND_IDLE start the persistent looping instances loaded in Start, and
			// are skipped before it. All other sounds are fire-and-forget one-shots at the camera
			// position.
			case GameConstants.GAME_SOUNDS.RACE_COUNT_DOWN:
				//Music changes with this event
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/race/countdown", cashedCamera.transform.position);
				break;
			// Besides the one-shot, this turns on the ambience ramp, which Update advances until
			// the next scene change.
			case GameConstants.GAME_SOUNDS.RACE_START:
				//Music changes with this event
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/race/start", cashedCamera.transform.position);
				// Enabling ambient sound
				changeAmbient = true;
				break;
			case GameConstants.GAME_SOUNDS.SUGAR_TAKEN_SOUND:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/eatsugar", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.SPEED_BOOST:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/speed_boost", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.ENERGY_DEPLEATED:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/energy_depleted", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.GREEN_VIRUS_SEEN:
				if (liveInstances.ContainsKey(GameConstants.GAME_SOUNDS.GREEN_VIRUS_SEEN)) {
					liveInstances[GameConstants.GAME_SOUNDS.GREEN_VIRUS_SEEN].start();
				}
				break;
			case GameConstants.GAME_SOUNDS.GREEN_VIRUS_EXPLODE:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/enemies/virus_green_burst", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN:
				if (liveInstances.ContainsKey(GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN)) {
					liveInstances[GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN].start();
				}
				break;
			case GameConstants.GAME_SOUNDS.RED_VIRUS_EXPLODE:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/enemies/virus_red_burst", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN:
				if (liveInstances.ContainsKey(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN)) {
					liveInstances[GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN].start();
				}
				break;
			case GameConstants.GAME_SOUNDS.YELLOW_VIRUS_EXPLODE:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/enemies/virus_yellow_burst", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.WB_SEEN:
				if (liveInstances.ContainsKey(GameConstants.GAME_SOUNDS.WB_SEEN)) {
					liveInstances[GameConstants.GAME_SOUNDS.WB_SEEN].start();
				}
				break;
			case GameConstants.GAME_SOUNDS.WB_ATTACK:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/enemies/wbc_attack", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.ACID_POND_IDLE:
				if (liveInstances.ContainsKey(GameConstants.GAME_SOUNDS.ACID_POND_IDLE)) {
					liveInstances[GameConstants.GAME_SOUNDS.ACID_POND_IDLE].start();
				}
				break;
			case GameConstants.GAME_SOUNDS.ACID_POND_IMPACT:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/environment/acidpond_impact", cashedCamera.transform.position);
				break;
			// The other two outcome parameters are zeroed before this one is set to 1, so only one
			// of die, lose and win is 1 at a time. The lose and win popups follow the same
			// pattern.
			case GameConstants.GAME_SOUNDS.PLAYER_DIE_POPUP:
				if (gamePlayMusic != null) {
					gamePlayMusic.setParameterValue("lose", 0);
					gamePlayMusic.setParameterValue("win", 0);
					gamePlayMusic.setParameterValue("die", 1);
				}
				break;
			case GameConstants.GAME_SOUNDS.PLAYER_LOOSE_POPUP:
				if (gamePlayMusic != null) {
					gamePlayMusic.setParameterValue("win", 0);
					gamePlayMusic.setParameterValue("die", 0);
					gamePlayMusic.setParameterValue("lose", 1);
				}
				break;
			case GameConstants.GAME_SOUNDS.PLAYER_WIN_POPUP:
				if (gamePlayMusic != null) {
					gamePlayMusic.setParameterValue("die", 0);
					gamePlayMusic.setParameterValue("lose", 0);
					gamePlayMusic.setParameterValue("win", 1);
				}
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_FIRST:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_first", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_SECOND:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_second", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_THIRD:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_third", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_FORTH:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_fourth", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_FIFTH:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_fifth", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.ACID_WALL_IMPACT:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/environment/acidwall_impact", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.ENERGY_LOW:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/alert_energy_low", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.UI_SELECT:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/select", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.ACID_POND_POP:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/environment/acidpond_pop", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.PLAYER_DEATH:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/die", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.PLAYER_INJURED:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/injured", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_BETTER:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_better", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.MEDAL_WORSE:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/medal_worse", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.PODUIM_SOUND:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/finish_podium", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.SPERM_IMPACT:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/impact", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.BLING:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/bling", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.SPERM_IDEL:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/idle", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.SPERM_SHIELD_POWERUP:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/shield", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.ENERGY_INCREASE:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/ui/energy_increase", cashedCamera.transform.position);
				break;
			case GameConstants.GAME_SOUNDS.CURED_FROM_VIRUS:
				FMOD_StudioSystem.instance.PlayOneShot("event:/sx/sperm/cured", cashedCamera.transform.position);
				break;
		}
	}

	/// <summary>
	/// Precondition: the key must be one of the eight stored by Start, since the Dictionary indexer
	/// throws KeyNotFoundException for any other key. The null test is on the stored instance.
	/// </summary>
	public static void StopPlayingSound(GameConstants.GAME_SOUNDS soundEvent) {
		if (liveInstances[soundEvent] != null) {
			liveInstances[soundEvent].stop();
		}
	}

	public static void HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE swimingState) {
		// An empty dictionary means Start has not loaded the loops yet. Each state leaves at most
		// one swim loop playing, and NONE leaves none; with sounds off every state is NONE.
		if (liveInstances.Count == 0) {
			return;
		}
		if (!PersistanceManager.Instance.IsPlaySound()) {
			swimingState = GameConstants.PLAYER_SWIM_STATE.NONE;
		}
		//Idle
		if (swimingState == GameConstants.PLAYER_SWIM_STATE.NONE) {
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_NORMAL].stop();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_FAST].stop();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_SICK].stop();
		}
		//Speed boost
		if (swimingState == GameConstants.PLAYER_SWIM_STATE.FAST) {
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_NORMAL].stop();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_FAST].start();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_SICK].stop();
		}
		//Sick
		if (swimingState == GameConstants.PLAYER_SWIM_STATE.SICK) {
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_NORMAL].stop();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_FAST].stop();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_SICK].start();
		}
		//Normal
		if (swimingState == GameConstants.PLAYER_SWIM_STATE.NORMAL) {
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_NORMAL].start();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_FAST].stop();
			liveInstances[GameConstants.GAME_SOUNDS.SWIM_SICK].stop();
		}
	}
}
