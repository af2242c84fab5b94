/*
 * The race's flow after the start, through the host's race scene and typed commands: losing,
 * pause and settings, leaving and restarting, save points, the race's progress in
 * PlayerPrefs, the scene helpers at work in a race and the performance score. Then
 * the rules they rest on: the death-reason sentences, when pausing is allowed, the stored settings
 * and the performance bands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceFlowTests : IDisposable
{
	/// <summary>
	/// Each group holds four sentences. The death-reason theory expects every one of them to be
	/// drawn.
	/// </summary>
	static readonly string[] OutOfEnergy = { "I ain't got no more stamina!", "How I gonna swim with no stamina?",
		"I gonna get that egg, but me needs stamina!", "How you expect me to win with no stamina?" };
	static readonly string[] SuddenDeath = { "Dang, that thing killed me!", "A tragic murder!",
		"I was swimming good until an untimely accident!", "That ain't fair, I got killed!" };
	static readonly string[] NotInTop3 = { "I gotta swim faster if I want that egg!", "This ain't a walk in the park! Faster!",
		"You gotta make me swim faster if we're gonna win!", "I move my arms fast, but it ain't good enough!" };

	public RaceFlowTests()
	{
		// Runs both before and after each test, because the settings are static and would leak
		// into the next test.
		DefaultSettings();
	}

	public void Dispose()
	{
		DefaultSettings();
	}

	/// <summary>The settings are static: back to a new player's (preset 2, turbo 0) for the next test.</summary>
	static void DefaultSettings()
	{
		// DeleteAll empties the store first, so loading brings back a new player's defaults.
		PlayerPrefs.DeleteAll();
		SettingsAppliedValues.LoadValueFromPersistance();
	}

	static Level Level
	{
		get { return LevelManager.Instance.CurrentLevel; }
	}

	static GameObject Player
	{
		get { return GameObject.FindWithTag(GameConstants.PLAYER_OBJ_TAG); }
	}

	/// <summary>The race scene of level 1, its intro closed and the countdown over.</summary>
	static void StartRace()
	{
		TestSupport.StartHost(2);
		TestSupport.Play("click CloseHelperBtn", "wait 5");
	}

	/// <summary>
	/// Returns the text after "name: " on the first matching line, or null when none match. The
	/// first match wins.
	/// </summary>
	static string Line(string shown, string name)
	{
		foreach (string line in shown.Split('\n'))
		{
			if (line.StartsWith(name + ": "))
				return line.Substring(name.Length + 2);
		}
		return null;
	}

	// Losing
	[Fact]
	public void RunningOutOfEnergyShowsTheLostMenuWithAnEnergySentenceCostsALifeAndIsReported()
	{
		// The program starts at home, where GlobalTransform installs the analytics.
		TestSupport.StartHost(0);
		// The race scene starts after home, so the analytics installed there still report the
		// death.
		HostGame.Start(2);
		TestSupport.Play("click CloseHelperBtn", "wait 5");
		// Energy is cut to 10 units, so holding a press for 20 seconds drains it.
		Level.Energy.SetUnitsValue(10f);

		string shown = TestSupport.Play("press 50 50", "wait 20", "show");

		// The label must be one of the four energy sentences.
		Assert.Contains(Line(shown, "StatusLabel"), OutOfEnergy);
		Assert.Contains("LostRestartBtn", Line(shown, "buttons"));
		// Losing costs one life, from 5 to 4.
		Assert.Equal(4, LivesController.Instance.LivesNumber);
		Assert.Contains("[Mixpanel] " + GameConstants.DEATH_EVENT_KEY + " ", shown);
	}

	[Fact]
	public void TouchingTheRedVirusKillsWithASuddenDeathSentence()
	{
		StartRace();
		GameObject virus = GameObject.Find("RedVirus");
		// The player is placed 1.2 units left of the virus, so the five seconds of waiting end in
		// a hit.
		Player.transform.position = virus.transform.position + new Vector3(-1.2f, 0f, 0f);

		string shown = TestSupport.Play("wait 5", "show");

		Assert.Equal(Level.LosingReasonEnum.Virus_Hit, Level.LosingReason);
		Assert.Contains(Line(shown, "StatusLabel"), SuddenDeath);
		Assert.Equal(4, LivesController.Instance.LivesNumber);
	}

	// Pause and settings
	[Theory]
	[InlineData("PauseBtn")]
	[InlineData("StartLevelBtn")]
	public void PausingIsRefusedBeforeTheCountdownThenPausesAndResumes(string button)
	{
		TestSupport.StartHost(2);
		// Before the helper is closed and the countdown runs, the click must not pause.
		string refused = TestSupport.Play("click " + button, "show");
		TestSupport.Play("click CloseHelperBtn", "wait 5");
		string paused = TestSupport.Play("click " + button, "show");
		// Read while paused. Time stands still at 0, and resuming must bring it back to 1.
		float pausedScale = Time.timeScale;
		string resumed = TestSupport.Play("click ResumeBtn", "show");

		Assert.DoesNotContain("ResumeBtn", Line(refused, "buttons"));
		Assert.Contains("ResumeBtn", Line(paused, "buttons"));
		Assert.Equal(0f, pausedScale);
		Assert.DoesNotContain("ResumeBtn", Line(resumed, "buttons"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameConstants.GameStates.IN_PROGRESS, LevelManager.Instance.CurrentGameState);
	}

	[Fact]
	public void PinchSettingsShowSixSlidersTakePresetsAndApplySavesThem()
	{
		StartRace();
		TestSupport.Play("click PauseBtn", "click PinchSettingsBtn");
		// A slider value of 0.42 shows as 42. 0.237 shows as 24 under the DeagValue label, so 23.7
		// is rounded.
		string slid = TestSupport.Play("slide XForceSlider 0.42", "slide DragSlider 0.237", "show");
		string preset1 = TestSupport.Play("click PredefinedSettings1", "show");
		string preset2 = TestSupport.Play("click PredefinedSettings2", "show");
		// Option0 after Option1 sets turboOption to 0 at once, before any apply.
		TestSupport.Play("click Option1", "click Option0");
		int turboAfterOption0 = SettingsAppliedValues.turboOption;
		// Applies preset 1 with turbo on. This saves XForce 4, Drag 3 and turbo 1, closes the
		// panel and restores time to 1.
		TestSupport.Play("click PredefinedSettings1", "click Option1", "click ApplySettingsBtn");
		float scaleAfterApply = Time.timeScale;
		// Pausing must work again after the settings panel closes.
		string pausedAgain = TestSupport.Play("click PauseBtn", "show");

		Assert.Equal("42", Line(slid, "XForceValue"));
		Assert.Equal("24", Line(slid, "DeagValue"));
		foreach (string label in new string[] { "YForceValue", "GravityValue", "MaxXValue", "MaxYValue" })
			Assert.NotNull(Line(slid, label));
		// Preset values in label order: X force, Y force, gravity, drag, max X, max Y.
		Assert.Equal(new string[] { "4", "14", "14", "3", "6", "10" }, SixLabels(preset1));
		Assert.Equal(new string[] { "30", "22", "10", "1", "8", "10" }, SixLabels(preset2));
		Assert.Equal(4f, PlayerPrefs.GetFloat("XForceValue"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("DragValue"));
		Assert.Equal(0, turboAfterOption0);
		Assert.Equal(1, PlayerPrefs.GetInt("turboOption"));
		Assert.Equal(1f, scaleAfterApply);
		Assert.Null(HostGame.FindActive("PinchSettings"));
		Assert.Contains("ResumeBtn", Line(pausedAgain, "buttons"));
	}

	/// <summary>
	/// Reads the six labels in the same order that Settings() reads the static values.
	/// </summary>
	static string[] SixLabels(string shown)
	{
		List<string> values = new List<string>();
		foreach (string label in new string[] { "XForceValue", "YForceValue", "GravityValue", "DeagValue", "MaxXValue", "MaxYValue" })
			values.Add(Line(shown, label));
		return values.ToArray();
	}

	// Leaving and restarting
	[Fact]
	public void RestartingSpendsALifeAndStartsTheLevelAgain()
	{
		StartRace();
		// Swims for five seconds, so the restart has a position and energy to reset.
		TestSupport.Play("press 900 400", "wait 5", "release");

		string shown = TestSupport.Play("click PauseBtn", "click RestartBtn", "frames 2", "show");

		// The restart costs one life (5 to 4), puts the player back at the origin with full energy
		// of 100, and stays in scene 2.
		Assert.Equal(4, LivesController.Instance.LivesNumber);
		Assert.Contains("scene: 2 ", shown);
		Assert.Contains("player: x=0.00 y=0.00", shown);
		Assert.Equal(100f, Level.Energy.GetEnergyValue());
	}

	[Theory]
	[InlineData("HomeBtn", 0)]
	[InlineData("LevelsBtn", 1)]
	public void LeavingMidRaceCostsALife(string button, int scene)
	{
		StartRace();

		// Two frames let the target scene load. Home is scene 0, the level menu scene 1.
		string shown = TestSupport.Play("click PauseBtn", "click " + button, "frames 2", "show");

		Assert.Contains("scene: " + scene + " ", shown);
		Assert.Equal(4, LivesController.Instance.LivesNumber);
	}

	[Theory]
	[InlineData("NextLevelBtn")]
	[InlineData("LoadNextLevelBtn")]
	public void AfterAWinTheNextLevelButtonsOpenTheNextRace(string button)
	{
		StartRace();
		// Three units before the finish, so a three-second press carries the player over the line
		// to a win.
		Player.transform.position = new Vector3(RaceScene.Finish - 3f, 0f, 0f);
		TestSupport.Play("press 900 400", "wait 3", "release", "wait 3");

		string shown = TestSupport.Play("click " + button, "frames 2", "show");

		// The next level is scene 3 with level number 3.
		Assert.Contains("scene: 3 ", shown);
		Assert.Contains("level: 3", shown);
	}

	// Save points
	[Fact]
	public void TheLatestSavePointButtonPutsThePlayerBackThereWithItsEnergy()
	{
		StartRace();
		float savePointX = GameObject.Find("SavePoint").transform.position.x;
		TestSupport.Play("press 900 400");
		// Advances one frame at a time until the player passes the save point, with a 3600-frame
		// limit so the loop always ends.
		for (int frame = 0; frame < 3600 && Player.transform.position.x < savePointX; frame++)
			TestSupport.Play("frames 1");
		// The energy at the save point is what the restore must bring back.
		float energyThere = Level.Energy.GetEnergyValue();
		Assert.NotNull(GameObject.Find("flashHolder"));
		TestSupport.Play("wait 3", "release");
		// Takes 40 energy away, so a restore of the save point's energy shows in the check.
		Level.Energy.reduceUnitsBy(Level.LosingReasonEnum.None, 40f);
		Parallax3D.InternalTransformData layer = GameObject.Find("Parallax").GetComponent<Parallax3D>().transformationArray[0];
		// The first parallax layer is swapped by this point, and the restore must reset it.
		bool swapped = layer.inversed;

		string shown = TestSupport.Play("click PauseBtn", "click LatestSavePointBtn", "show");

		// Back at the save point's x and energy, within 0.5, with the pause menu gone and time
		// running.
		Assert.Equal(savePointX, Player.transform.position.x, 0.5f);
		Assert.Equal(energyThere, Level.Energy.GetEnergyValue(), 0.5f);
		Assert.Null(HostGame.FindActive("PausedMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.True(swapped);
		Assert.False(layer.inversed);
		Assert.Contains("ResumeBtn", Line(TestSupport.Play("click PauseBtn", "show"), "buttons"));

		// With the player gone the button spawns a new one there, free to collide; so does a respawn
		// in the frame the old player is destroyed.
		TestSupport.Play("click ResumeBtn");
		// With no player left, the save-point button creates a new player there. Half a second
		// later its collider must be enabled.
		PlayerManager.Instance.destroyPlayer();
		TestSupport.Play("frames 1", "click PauseBtn", "click LatestSavePointBtn", "wait 0.5");
		Assert.Equal(savePointX, Player.transform.position.x, 0.5f);
		Assert.True(Player.GetComponent<Collider2D>().enabled);
		PlayerManager.Instance.destroyPlayer();
		// Destroy and recreate in the same frame must still leave a player after the next frame.
		PlayerManager.Instance.ReCreatePlayer();
		TestSupport.Play("frames 1");
		Assert.NotNull(Player);
	}

	// The race's progress in PlayerPrefs
	[Fact]
	public void TheRacesStarsFinishedFlagSugarBankAndLivesAreReadBackAfterARestart()
	{
		StartRace();
		// Restarts first, so the race to the finish starts with 4 lives.
		TestSupport.Play("click PauseBtn", "click RestartBtn", "frames 2", "click CloseHelperBtn", "wait 5");
		TestSupport.Play("press 900 400", "wait 10");
		int eaten = Level.Sugars.Count;
		Player.transform.position = new Vector3(RaceScene.Finish - 3f, 0f, 0f);
		TestSupport.Play("wait 3", "release", "wait 3");

		// Reload reads the stored values back, so the checks see what was saved, not what was
		// cached.
		PlayerPrefs.Reload();
		LivesController.Instance.LoadFromPersistance();
		// Index 2 is the scene of Level01.
		LevelMetaData stored = LevelManager.Instance.GetLevelInformation(2);

		Assert.True(eaten > 0);
		Assert.Equal(3, stored.numberOfStars);
		Assert.True(stored.levelPlayedAndFinished);
		// The constructor emptied PlayerPrefs, so the bank equals the sugars eaten in this race.
		Assert.Equal(eaten, PlayerPrefs.GetInt("TotalSugars"));
		Assert.Equal(4, LivesController.Instance.LivesNumber);
	}

	// The scene helpers at work in a race
	[Fact]
	public void TheCameraHelpersActAsThePlayerSwimsByThem()
	{
		StartRace();
		Camera camera = Camera.main;
		Transform layer = GameObject.Find("ParallaxLayer").transform;
		float layerX = layer.position.x, fieldOfView = camera.fieldOfView, size = camera.orthographicSize;
		TestSupport.Play("press 900 400", "wait 2");
		CameraLimitsUpdater limits = Player.GetComponent<CameraLimitsUpdater>();
		// Bumper values before the field-of-view trigger.
		float down = limits.YDownBumper, up = limits.YUpBumper;
		// Three units before the trigger, so the wait carries the player through it.
		Player.transform.position = new Vector3(GameObject.Find("CameraZChanger").transform.position.x - 3f, 0f, 0f);
		TestSupport.Play("wait 3");
		float fieldOfViewAfter = camera.fieldOfView;
		// A wider view keeps the camera further from both floor and roof.
		Assert.True(limits.YDownBumper > down + 0.3f, "down bumper " + limits.YDownBumper);
		// Both bumpers move by the same amount, to three decimal places.
		Assert.Equal(limits.YDownBumper - down, limits.YUpBumper - up, 3);
		Player.transform.position = new Vector3(GameObject.Find("CameraZoomTrigger").transform.position.x - 3f, 0f, 0f);
		TestSupport.Play("wait 3");

		Vector3 player = Player.transform.position;
		Transform eye = GameObject.Find("WBCEye").transform;
		Vector3 toPlayer = player - eye.position;
		// The angle from the eye to the player in degrees, minus 90. The eye's z rotation must
		// match it.
		float eyeAngle = Mathf.Atan2(toPlayer.y, toPlayer.x) * Mathf.Rad2Deg - 90f;
		Assert.True(layer.position.x > layerX + 50f, "parallax layer at " + layer.position.x);
		Assert.True(fieldOfViewAfter > fieldOfView + 1f, "field of view " + fieldOfViewAfter);
		Assert.True(camera.orthographicSize > size + 1f, "orthographic size " + camera.orthographicSize);
		Assert.Equal(player.x, GameObject.Find("PlayerGlow").transform.position.x, 0.3f);
		Assert.Equal(player.y, GameObject.Find("PlayerGlow").transform.position.y, 0.3f);
		// Mathf.Repeat maps both angles into 0 to 360 before they are compared, within 3 degrees.
		Assert.Equal(Mathf.Repeat(eyeAngle, 360f), Mathf.Repeat(eye.rotation.eulerAngles.z, 360f), 3f);
	}

	[Fact]
	public void AParallaxLayerBuiltFromChildSpritesWrapsAsTheCameraPasses()
	{
		TestSupport.Fresh();
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		// Tagged MainCamera, so Camera.main finds it.
		camera.AddComponent<Camera>().fieldOfView = 60f;
		camera.transform.position = new Vector3(0f, 0f, -10f);
		// Two pieces 50 wide side by side, x -25 to 75; the layer itself has no renderer.
		GameObject layer = new GameObject("ChildLayer");
		layer.transform.position = new Vector3(0f, 0f, 20f);
		for (int i = 0; i < 2; i++)
		{
			GameObject piece = new GameObject("Piece" + (i + 1));
			piece.transform.parent = layer.transform;
			piece.transform.position = new Vector3(50f * i, 0f, 20f);
			piece.transform.localScale = new Vector3(50f, 10f, 1f);
			piece.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		}
		Parallax3D.InternalTransformData data = new Parallax3D.InternalTransformData();
		data.transform = layer.transform;
		data.zDistance = 20f;
		data.randomTransforms = new List<Parallax3D.RandomTransform>();
		GameObject parallax = new GameObject("Parallax");
		// Inactive while its layer entry is added, so the entry is already in place when the
		// component becomes active.
		parallax.SetActive(false);
		parallax.AddComponent<Parallax3D>().transformationArray.Add(data);
		parallax.SetActive(true);

		// 40 steps of 4 units move the camera 160 units.
		for (int frame = 0; frame < 40; frame++)
		{
			camera.transform.position += new Vector3(4f, 0f, 0f);
			Engine.Step();
		}

		// Once out of view on the left, the layer leaps to the right of its copy.
		Assert.True(layer.transform.position.x > 150f, "layer at " + layer.transform.position.x);
	}

	[Fact]
	public void TheCullingHelpersShowOnlyTheCoursePiecesNearThePlayer()
	{
		StartRace();
		// Rock1 is shown at start and Plant2 is not.
		bool rock1AtStart = GameObject.Find("Rock1") != null;
		bool plant2AtStart = GameObject.Find("Plant2") != null;
		// Pieces whose colliders alone are switched: a near one and a far one.
		GameObject stones = new GameObject("Stones");
		Collider2D[] stoneColliders = new Collider2D[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject stone = new GameObject("Stone" + (i + 1));
			stone.transform.parent = stones.transform;
			// Stones at x 60 and 260: one near the player's new place, one far from it.
			stone.transform.position = new Vector3(60f + 200f * i, 0f, 0f);
			stone.AddComponent<SpriteRenderer>();
			stoneColliders[i] = stone.AddComponent<BoxCollider2D>();
		}
		stones.AddComponent<ActivateDeactivateScript>().selectedHandleType = ActivateDeactivateScript.HandleTypes.PhysicsEnableCheck;
		Player.transform.position = new Vector3(60f, 0f, 0f);
		TestSupport.Play("wait 1");

		Assert.True(rock1AtStart);
		Assert.False(plant2AtStart);
		Assert.Null(GameObject.Find("Rock1"));
		Assert.NotNull(GameObject.Find("Rock4"));
		Assert.NotNull(GameObject.Find("Plant2"));
		Assert.Null(GameObject.Find("Plant12"));
		// Only the near stone's collider is enabled.
		Assert.True(stoneColliders[0].enabled);
		Assert.False(stoneColliders[1].enabled);

		// Far on and back again: the first plant goes and comes back.
		Player.transform.position = new Vector3(200f, 0f, 0f);
		TestSupport.Play("wait 1");
		Assert.Null(GameObject.Find("Plant1"));
		Player.transform.position = new Vector3(0f, 0f, 0f);
		TestSupport.Play("wait 1");
		Assert.NotNull(GameObject.Find("Plant1"));
	}

	[Fact]
	public void TheSceneHelpersBobStopDripAndPickTheHint()
	{
		StartRace();
		Transform cell = GameObject.Find("FloatingCell").transform;
		float low = cell.position.y, high = cell.position.y;
		bool dripped = false;
		// Over 180 frames, tracks the floating cell's lowest and highest y and watches for an acid
		// drop object.
		for (int i = 0; i < 180; i++)
		{
			TestSupport.Play("frames 1");
			low = Mathf.Min(low, cell.position.y);
			high = Mathf.Max(high, cell.position.y);
			foreach (GameObject go in Engine.SceneObjects())
				dripped |= go.GetComponent<AcidDrop>() != null;
		}
		string shown = TestSupport.Play("show");
		string hidden = TestSupport.Play("click HideHintBtn", "show");
		float blinking = GameObject.Find("BlinkingLight").GetComponent<Animator>().speed;
		// The platform is restored in finally, even if the start under Android throws.
		RuntimePlatform platform = Application.platform;
		Application.platform = RuntimePlatform.Android;
		string mobile;
		try
		{
			TestSupport.StartHost(2);
			mobile = TestSupport.Play("show");
		}
		finally
		{
			Application.platform = platform;
		}

		// The cell moves by more than 0.5 units over the frames.
		Assert.True(high - low > 0.5f, "bobbed " + (high - low));
		// The blinking light's animator is stopped at speed 0.
		Assert.Equal(0f, blinking);
		Assert.True(dripped);
		Assert.Equal("Foreground", GameObject.Find("AcidParticles").GetComponent<ParticleSystemRenderer>().sortingLayerName);
		Assert.Contains("PCWebHint: ", shown);
		Assert.DoesNotContain("MobileHint: ", shown);
		Assert.DoesNotContain("PCWebHint: ", hidden);
		// Under Android the mobile hint replaces the PC and web hint.
		Assert.Contains("MobileHint: ", mobile);
		Assert.DoesNotContain("PCWebHint: ", mobile);
	}

	[Fact]
	public void APressStretchesTheAcidPieceAndTheReleaseLetsItGo()
	{
		TestSupport.StartHost(2);
		GameObject acid = GameObject.Find("AcidStretch");
		Animator animator = acid.GetComponent<Animator>();
		// A press on the acid piece sets the stretch flag, and the host prints the marker line
		// checked below.
		string held = TestSupport.Play("press 871 609", "wait 1");
		bool stretched = animator.GetBool("stretch");
		TestSupport.Play("release", "wait 1");

		Assert.True(stretched);
		Assert.Contains("1st framne True", held);
		Assert.True(animator.GetBool("surrender"));
		// After the release the surrender flag is set and the piece's renderer is turned off.
		Assert.False(acid.GetComponent<SpriteRenderer>().enabled);
	}

	// The performance score
	[Fact]
	public void TheScoreSumsTheBandsOfTheIndicatorsSetupInstalled()
	{
		StartRace();
		float atStart = Level.GetTotalContribution();
		// A finish time of 75 seconds and three wall hits.
		Level.ConsumeMessage(GameConstants.TIME_TAKEN_PLAYER_TO_FINISH, 75f);
		for (int i = 0; i < 3; i++)
			Level.ConsumeMessage(GameConstants.PLAYER_HIT_WALL, null);
		float afterTimeAndWalls = Level.GetTotalContribution();
		// Bands for sugars: 0 and up scores 0, 2 and up scores 30, 10 and up scores 60.
		SugarPerformanceIndicator sugars = new SugarPerformanceIndicator();
		sugars.AddNewComparisonValue("few", 0f, 0f);
		sugars.AddNewComparisonValue("some", 2f, 30f);
		sugars.AddNewComparisonValue("many", 10f, 60f);
		// Installed into the level's manager, so the sugar messages that follow reach it.
		Level.getLevelPerformanceIndicator().InstallIndicator(sugars);
		for (int i = 0; i < 2; i++)
			Level.ConsumeMessage(GameConstants.SUGAR_MOLECULE_TAKEN, null);

		// Walls 0 hits: best (100), time 0: under its first band (0).
		Assert.Equal(100f, atStart);
		// Walls 3 hits: good (50), time 75: best (100).
		Assert.Equal(150f, afterTimeAndWalls);
		// Sugars 2: some (30).
		Assert.Equal(180f, Level.GetTotalContribution());
	}

	// Rules
	[Theory]
	[InlineData(Level.LosingReasonEnum.Energy_Drain, "energy")]
	[InlineData(Level.LosingReasonEnum.Slow, "slow")]
	[InlineData(Level.LosingReasonEnum.Virus_Hit, "sudden")]
	[InlineData(Level.LosingReasonEnum.Tentacle, "sudden")]
	[InlineData(Level.LosingReasonEnum.Acid_Hit, "sudden")]
	[InlineData(Level.LosingReasonEnum.Acid_Pond_Hit, "sudden")]
	[InlineData(Level.LosingReasonEnum.Acid_Drop_Hit, "sudden")]
	[InlineData(Level.LosingReasonEnum.None, "none")]
	[InlineData(Level.LosingReasonEnum.EndedRace, "none")]
	public void EachLosingReasonGetsEverySentenceOfItsGroup(Level.LosingReasonEnum reason, string group)
	{
		// The sentences expected for the group. The "none" group has only the one failure
		// sentence.
		string[] expected = group == "energy" ? OutOfEnergy : group == "slow" ? NotInTop3 : group == "sudden" ? SuddenDeath
			: new string[] { "You failed !" };
		HashSet<string> seen = new HashSet<string>();
		// 200 draws. If draws are uniform over four sentences, the chance of missing one is
		// (3/4)^200, which is negligible.
		for (int i = 0; i < 200; i++)
			seen.Add(GameConstants.GetDeathReasonString(reason));

		// Set equality: every expected sentence appears and no other does.
		Assert.Equal(new HashSet<string>(expected), seen);
	}

	[Fact]
	public void PausingIsAllowedOnlyOnceTheCountdownHasStartedAndWhileInProgress()
	{
		TestSupport.StartHost(2);
		bool beforeCountdown = LevelManager.Instance.CanPauseGame();
		// Two frames after closing the helper the countdown has started, and pausing is allowed.
		TestSupport.Play("click CloseHelperBtn", "frames 2");
		bool duringCountdown = LevelManager.Instance.CanPauseGame();
		TestSupport.Play("wait 5");
		bool racing = LevelManager.Instance.CanPauseGame();
		// The state is set directly, so pausing is refused once already paused.
		LevelManager.Instance.CurrentGameState = GameConstants.GameStates.PAUSED;
		bool paused = LevelManager.Instance.CanPauseGame();

		Assert.False(beforeCountdown);
		Assert.True(duringCountdown);
		Assert.True(racing);
		Assert.False(paused);
	}

	[Fact]
	public void SettingsStartAtPreset2AndPresetsSaveAndLoadBack()
	{
		SettingsAppliedValues.LoadValueFromPersistance();
		float[] unsaved = Settings();
		// Preset 3 gives the same values as preset 1, as the checks show.
		SettingsAppliedValues.ApplyPredefinedSettings(1);
		float[] preset1 = Settings();
		SettingsAppliedValues.ApplyPredefinedSettings(3);
		float[] other = Settings();
		SettingsAppliedValues.turboOption = 1;
		// Saves preset 3's values with turbo 1. Preset 2 and turbo 0 are set afterwards but never
		// saved.
		SettingsAppliedValues.SaveValues();
		SettingsAppliedValues.ApplyPredefinedSettings(2);
		SettingsAppliedValues.turboOption = 0;
		PlayerPrefs.Reload();
		// Reload and load bring back the saved values, not the unsaved ones in memory.
		SettingsAppliedValues.LoadValueFromPersistance();

		Assert.Equal(new float[] { 30, 22, 10, 1, 8, 10 }, unsaved);
		Assert.Equal(new float[] { 4, 14, 14, 3, 6, 10 }, preset1);
		Assert.Equal(preset1, other);
		Assert.Equal(preset1, Settings());
		Assert.Equal(1, SettingsAppliedValues.turboOption);
	}

	static float[] Settings()
	{
		return new float[] { SettingsAppliedValues.xForceValue, SettingsAppliedValues.yForceValue, SettingsAppliedValues.gravityValue,
			SettingsAppliedValues.dragValue, SettingsAppliedValues.maxXVelocity, SettingsAppliedValues.maxYVelocity };
	}

	[Theory]
	[InlineData(30f, 0f)]
	[InlineData(60f, 100f)]
	[InlineData(89.9f, 100f)]
	[InlineData(90f, 50f)]
	[InlineData(130f, 10f)]
	public void AValueScoresTheContributionOfTheBandItFallsIn(float time, float contribution)
	{
		PlayerPerformanceIndicatorManager manager = new PlayerPerformanceIndicatorManager();
		TimePerformanceIndicator indicator = new TimePerformanceIndicator();
		// A value at or above a band's start and below the next band scores that band. 30 is below
		// the first band and scores 0. 89.9 scores 100. 90 scores 50. 130 is past the last band
		// and scores 10.
		indicator.AddNewComparisonValue("best", 60f, 100f);
		indicator.AddNewComparisonValue("good", 90f, 50f);
		indicator.AddNewComparisonValue("worst", 120f, 10f);
		manager.InstallIndicator(indicator);
		// The same indicator is installed twice, yet the score is one band's contribution, not
		// twice that.
		manager.InstallIndicator(indicator);

		manager.ConsumeMessage(new IndicatorMessage(GameConstants.TIME_TAKEN_PLAYER_TO_FINISH, time));

		Assert.Equal(contribution, manager.CalculateScoreContributions());
	}
}
