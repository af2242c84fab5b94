/*
 * Holds the race at the start line behind a helper panel, then releases play once the player
 * moves. Start freezes camera following, spawn pools, player gravity and pinch input, and opens a
 * helper. StartCounting hides the helper and lets the countdown animator run.
 * StopCounterAndRemoveIt restores gravity and input, plays the go sound (which restarts spawning)
 * and launches the player. Update then keeps this object centred in view. Once the player crosses
 * the camera-follow offset, it re-enables following and collisions, starts level play and destroys
 * this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountDownScript : MonoBehaviour {

	List<Transform> racers;
	public AudioClip tickClip;
	public AudioClip soSoundClip;
	Animator animator;
	Camera mainCamera;
	CameraFollow cameraFollowScript;
	public bool keepOthersPhysics;
	bool soundPlayed = false;

	private Transform levelOneHelper;
	private Transform levelTwoHelper;

	/// <summary>
	/// While true, Update returns at once; only StartCounting clears it.
	/// </summary>
	private bool holtUntilHelpDisappear = true;

	void Start () {
		animator = transform.GetComponent<Animator>();
		StopRace();
		mainCamera = Camera.main;

		cameraFollowScript = mainCamera.transform.GetComponent<CameraFollow>();

		// The countdown animation stays frozen until StartCounting sets the speed back to 1.
		animator.speed = 0;

		// Scenes with a build index below 4 get levelOneHelper; later scenes get levelTwoHelper.
		if (Application.loadedLevel < 4)
		{
			DisplayLevelOneHelper();
		}
		else
		{
			DisplayLevelThreeHelper();
		}
	}

	public void StartCounting()
	{
		if (levelOneHelper != null)
		{
			NGUITools.SetActive(levelOneHelper.gameObject, false);
		}
		if (levelTwoHelper != null)
		{
			NGUITools.SetActive(levelTwoHelper.gameObject, false);
		}
		holtUntilHelpDisappear = false;
		animator.speed = 1;
	}

	void Update()
	{
		if (holtUntilHelpDisappear || PlayerManager.Instance.GetPlayer() == null)
		{
			return;
		}

		// Viewport (0.5, 0.5) at the near clip plane is the screen centre; z is set to 0 before
		// placing the counter there.
		Vector3 destination = mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, mainCamera.nearClipPlane));
		destination.z = 0;
		transform.position = destination;
	
		Vector3 playerPos = mainCamera.WorldToViewportPoint(PlayerManager.Instance.GetPlayer().position);
		float followOffsetX = 0.1f;
		if (cameraFollowScript != null)
		{
			followOffsetX = cameraFollowScript.distanceXFromPlayer;
		}
		// Viewport x runs from 0 at the left edge to 1 at the right. With the default 0.1, the
		// race starts once the player is more than a tenth of the way into the view.
		if (playerPos.x > followOffsetX) 
		{
			ActivateFollowerAndDestroyThis();
			// Destroy is deferred, so this still runs, but the handover happens only once because
			// the object is gone afterwards.
			LevelManager.Instance.EnableRacersCollisions();
		}
	}
	
	void StopRace()
	{
		CameraFollow follower = PlayerManager.Instance.GetAttachedCameraFollower();
		if (follower != null)
		{
			follower.ActivateFollow = false;
		}
		LevelManager.Instance.SuspendSpawnPools();
		LevelManager.Instance.SetSpawnPoolPhysics(keepOthersPhysics);
		// Zero gravity keeps the player in place until StopCounterAndRemoveIt restores the
		// original gravity scale.
		PlayerManager.Instance.ChangePlayerGravityScale(0f);
		PlayerManager.Instance.ZeroRotation();

		Sperm sperm = PlayerManager.Instance.GetPlayer().GetComponent<Sperm>();
		sperm.DisablePinchEvents();

		Vector3 pos = PlayerManager.Instance.GetPlayer().position;
		
		float distance = PlayerManager.Instance.GetPlayer().position.z - Camera.main.transform.position.z;
		float width = calculateFrustumValues(distance);
		// The camera is placed half a visible width plus 10 units to the right of the player,
		// which leaves the player 10 units beyond the left edge of the view.
		Camera.main.transform.position = new Vector3(pos.x + width/2 + 10, Camera.main.transform.position.y, Camera.main.transform.position.z);
	}

	void StopCounterAndRemoveIt()
	{
		PlayerManager.Instance.GetPlayer().gameObject.SetActive(true);
		PlayerManager.Instance.RestorOrgSpermGravityScale();
		Sperm sperm = PlayerManager.Instance.GetPlayer().GetComponent<Sperm>();
		sperm.EnablePinchEvents();

		PlayGoSound();

		PlayerManager.Instance.ApplyInitialVelocity();
		animator.speed = 0;
	}

	void ActivateFollowerAndDestroyThis()
	{
		CameraFollow follower = PlayerManager.Instance.GetAttachedCameraFollower();
		if (follower != null)
		{
			follower.ActivateFollow = true;
		}
		Transform player = PlayerManager.Instance.GetPlayer();
		if (player != null)
		{
			Sperm sperm = player.GetComponent<Sperm>();
			sperm.checkHintTime = true;
		}
		LevelManager.Instance.LevelPlayStarted();

		Destroy(gameObject); 
	}

	void TickSound()
	{
		// Guarded so the countdown sound plays only once per instance, even if this is called
		// repeatedly.
		if (!soundPlayed)
		{
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.RACE_COUNT_DOWN);
			soundPlayed = true;
		}
	}

	void PlayGoSound()
	{
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.RACE_START);

		// Spawn pools suspended in StopRace start again together with the go sound.
		LevelManager.Instance.ActivateSpawnPools();
	}

	float calculateFrustumValues(float distance)
	{
		// This is the frustum height at the given depth, times the aspect ratio. Example: FOV 60
		// at distance 10 gives a height of 2·10·tan30° ≈ 11.55; at 16:9 the width is ≈ 20.5.
		float height = 2.0f * distance * Mathf.Tan((Camera.main.fieldOfView * 0.5f) * Mathf.Deg2Rad);
		return height * Camera.main.aspect;
	}

	public void DisplayLevelOneHelper()
	{
		if (levelOneHelper == null)
		{
			GameObject thePrefab = Resources.Load("Gui/GuiOutterPrefabs/Level1-2Intro") as GameObject;
			levelOneHelper = NGUITools.AddChild (GuiUtils.GetUIRoot().gameObject, thePrefab).transform;
		}
		else
		{
			NGUITools.SetActive(levelOneHelper.gameObject, true);
		}
	}

	void DisplayLevelThreeHelper()
	{
		if (levelTwoHelper == null)
		{
			GameObject thePrefab = Resources.Load("Gui/GuiOutterPrefabs/Level1-2Intro") as GameObject;
			levelTwoHelper = NGUITools.AddChild (GuiUtils.GetUIRoot().gameObject, thePrefab).transform;
		}
		else
		{
			NGUITools.SetActive(levelTwoHelper.gameObject, true);
		}
	}

	/// <summary>
	/// The countdown counts as started once the existing helper has been hidden. levelOneHelper is
	/// checked first, and with no helper at all this returns true.
	/// </summary>
	public bool CountDownHasStarted()
	{
		if (levelOneHelper != null)
		{
			return ! levelOneHelper.gameObject.activeSelf;
		}
		if (levelTwoHelper != null)
		{
			return ! levelTwoHelper.gameObject.activeSelf;
		}
		return true;
	}
}
