/*
 * The race (scenes 2 to 11) played through the host as a player plays it: the level start,
 * swimming, sugar, hazards and power-ups, rivals and rank and the finish. Then the rules the race
 * rests on: EnergyModel's raise, reduce and clamp with the lost event at 0, and RaceManager's ranking
 * by distance and finishing positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Looked up by tag on every read, so it turns null once the tagged player object is gone;
	/// SwimToAndDive's loop checks for that.
	/// </summary>
	static GameObject Player
	{
		get { return GameObject.FindWithTag(GameConstants.PLAYER_OBJ_TAG); }
	}

	static Level CurrentLevel
	{
		get { return LevelManager.Instance.CurrentLevel; }
	}

	static GameObject[] Rivals()
	{
		// Only active objects count, so rivals that are not yet spawned or already switched off
		// are left out of the counts below.
		return Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == GameConstants.NPC_OBJ_TAG).ToArray();
	}

	/// <summary>Closes the intro, lets the countdown run, and holds the press in the middle of the screen.</summary>
	static string StartSwimming(float seconds)
	{
		// The five-second wait covers the countdown, and the press at 900,400 stays held after the
		// script returns until a later "release". The returned log is what the host printed, which
		// the tests search for events and labels.
		return TestSupport.Play("click CloseHelperBtn", "wait 5", "press 900 400", "wait " + seconds);
	}

	/// <summary>Holds the press until the player passes x, then moves the finger down: the swimmer dives.</summary>
	static string SwimToAndDive(float x)
	{
		string log = StartSwimming(1);
		// Steps ten frames at a time, so the dive can begin up to ten frames past x. The null
		// check ends the loop if the player object is gone.
		while (Player != null && Player.transform.position.x < x)
		{
			// The log is built up round by round so the caller sees every event from the whole
			// swim.
			log += TestSupport.Play("frames 10");
		}
		return log + TestSupport.Play("move 900 350", "move 900 300", "move 900 250", "move 900 200", "wait 8", "show");
	}

	[Fact]
	public void TheRaceWaitsForTheIntroThenCountsDownStartsTheRivalsAndTheCameraFollows()
	{
		TestSupport.StartHost(1);
		string load = TestSupport.Play("click Level01");
		CameraFollow follow = Camera.main.GetComponent<CameraFollow>();
		// The Y limits are widened to ±3 here so that the last two asserts can see them ease back
		// toward ±1.
		follow.minXAndY.y = -3f;
		follow.maxXAndY.y = 3f;

		// The press comes before the intro is closed, so the player must still be at the origin
		// with the intro label showing.
		string held = TestSupport.Play("press 900 400", "wait 3", "show");
		// The race music takes over from the menu's, which stays off.
		Assert.DoesNotContain("[FMOD] start event:/mx/menu", load.Substring(load.IndexOf("[FMOD] start event:/mx/gameplay")));
		Assert.Contains("IntroLabel: Hold anywhere to swim", held);
		Assert.Contains("player: x=0.00 y=0.00", held);
		Assert.NotNull(GameObject.Find("Setup").GetComponent<RaceManager>());
		Assert.NotNull(GameObject.Find("Setup").GetComponent<MenusManager>());
		Assert.Equal(24, CurrentLevel.totalLevelSugars);

		// The earlier press is released first, then the intro is closed, the countdown runs out
		// and the player swims for twenty seconds.
		string race = TestSupport.Play("release", "click CloseHelperBtn", "wait 5", "press 900 400", "wait 20", "show");

		Assert.DoesNotContain("IntroLabel", race);
		Assert.Contains("[FMOD] one-shot event:/sx/race/countdown", race);
		Assert.Contains("[FMOD] one-shot event:/sx/race/start", race);
		Assert.Null(GameObject.FindWithTag("CountDownTag"));
		Assert.Equal(5, Rivals().Length);
		// After twenty seconds every active rival must be past x 60.
		Assert.All(Rivals(), rival => Assert.True(rival.transform.position.x > 60f));
		Vector3 camera = Camera.main.transform.position;
		Assert.InRange(Player.transform.position.x - camera.x, -15f, 15f);
		// The limits ease from the ±3 set above toward floor + bumper and roof - bumper (±1).
		Assert.InRange(follow.minXAndY.y, -2.5f, -1f);
		Assert.InRange(follow.maxXAndY.y, 1f, 2.5f);
	}

	[Fact]
	public void HoldingSwimsAndDrainsEnergyAndTheBottomLeftCornerIsTurbo()
	{
		TestSupport.StartHost(2);
		string normal = StartSwimming(2);
		float drained = 0f;
		// Subscribed after the swim has started, so only drain from the measured windows is
		// summed.
		CurrentLevel.Energy.OnEnergyDecrement += amount => drained += amount;
		float x = Player.transform.position.x;
		TestSupport.Play("wait 2");
		// Speed in units per second over a two-second window: for example, 8 units travelled gives
		// 4, inside the expected 3 to 6.
		float normalSpeed = (Player.transform.position.x - x) / 2f;
		float normalDrain = drained;
		UISprite turbo = GameObject.Find("TurboButton").GetComponent<UISprite>();
		Assert.Equal("TurboBtn", turbo.spriteName);

		// 50,50 is the bottom-left corner. The one-second wait lets the turbo settle before the
		// next window is measured.
		string fast = TestSupport.Play("release", "press 50 50", "wait 1");
		x = Player.transform.position.x;
		// Reset so turboDrain covers only the two turbo seconds.
		drained = 0f;
		TestSupport.Play("wait 2");
		float turboSpeed = (Player.transform.position.x - x) / 2f;
		float turboDrain = drained;
		string cornerSprite = turbo.spriteName;
		// Read at the same moment as the bar so that the two can be compared at the end.
		float energyShare = CurrentLevel.Energy.GetEnergyValue() / EnergyModel.MAX_UNITS;
		float barFill = GameObject.Find("BlueBar").GetComponent<UISprite>().fillAmount;
		// Sounds switched off mid-swim: the release still stops the swim loop, and no new one starts.
		UIActionsManager actions = GameObject.Find("Setup").GetComponent<UIActionsManager>();
		// Toggled twice, so sound ends up on again for the rest of the test.
		actions.EnableDisableSound();
		string soundOff = TestSupport.Play("release", "press 900 400", "wait 1");
		actions.EnableDisableSound();
		// Turbo option 1: a steady swipe of 6 px a frame is turbo all along, and lifting the finger ends it.
		SettingsAppliedValues.turboOption = 1;
		TestSupport.Play("release", "press 900 400", "wait 1", "move 960 400");
		string swipeSprite = turbo.spriteName;
		TestSupport.Play("release");
		SettingsAppliedValues.turboOption = 0;

		Assert.Contains("[FMOD] start event:/sx/sperm/swim_normal", normal);
		Assert.InRange(normalSpeed, 3f, 6f);
		// About one unit a second normally, against about three with turbo: 5.5 to 6.5 over the
		// same two seconds.
		Assert.InRange(normalDrain, 1.5f, 2.5f);
		Assert.Contains("[FMOD] start event:/sx/sperm/swim_fast", fast);
		Assert.Equal("TurboBtnPressed", cornerSprite);
		Assert.True(turboSpeed > normalSpeed + 1f);
		Assert.InRange(turboDrain, 5.5f, 6.5f);
		Assert.Contains("[FMOD] stop event:/sx/sperm/swim_fast", soundOff);
		Assert.DoesNotContain("[FMOD] start event:/sx/sperm/swim", soundOff);
		Assert.Equal("TurboBtnPressed", swipeSprite);
		Assert.Equal("TurboBtn", turbo.spriteName);
		// Compared to two decimal places, since fillAmount is a float fraction of the bar.
		Assert.Equal(energyShare, barFill, 2);
	}

	[Fact]
	public void EatingSugarRaisesEnergyPulsesShowsYummyAndIsBankedAtTheFinish()
	{
		TestSupport.StartHost(2);
		StartSwimming(1);
		float raised = 0f;
		// Counts only raises from here on, so the assert can tie them to the sugars counted.
		CurrentLevel.Energy.OnEnergyIncrement += amount => raised += amount;
		// The first sugar on the roof is worth two.
		GameObject.Find("Sugar3").GetComponent<SugarMolecule>().contributionValue = 2;

		// Along the roof: sugars at x 18, 43 and 65, then the group at 83 that shows the yummy label.
		string eaten = TestSupport.Play("wait 18", "show");

		Assert.Contains("[FMOD] one-shot event:/sx/sperm/eatsugar", eaten);
		Assert.Contains("Yummy: Yummy!", eaten);
		Assert.Contains("sugars: 5 (bank 0)", eaten);
		// Energy raised must equal the five sugars counted times the player's unitsForSugar.
		Assert.Equal(5 * Player.GetComponent<Sperm>().unitsForSugar, raised);
		Assert.True(GameObject.Find("EnergyGlow").GetComponent<Animator>().GetBool("Pulse"));

		// Sixty more seconds is enough to reach the finish. The bank must then hold exactly the
		// sugars eaten in this level.
		string finished = TestSupport.Play("wait 60", "show");
		int sugars = CurrentLevel.Sugars.Count;
		Assert.True(sugars > 1);
		Assert.Contains("LevelUpTitle", finished);
		Assert.Equal(sugars, PlayerPrefs.GetInt("TotalSugars"));

		// The next level opened from the menu counts its own sugars from 0.
		string next = TestSupport.Play("click LevelUpLevelsBtn", "wait 1", "click Level02", "wait 1", "show");
		// The new level shows 0 eaten, while the bank keeps the previous level's total.
		Assert.Contains("sugars: 0 (bank " + sugars + ")", next);
	}

	/// <summary>
	/// Each case gives the x where the dive begins and the losing reason expected there. The acid
	/// pond appears at two places.
	/// </summary>
	[Theory]
	[InlineData(142f, Level.LosingReasonEnum.Acid_Pond_Hit)]
	[InlineData(195f, Level.LosingReasonEnum.Virus_Hit)]
	[InlineData(217f, Level.LosingReasonEnum.Tentacle)]
	[InlineData(234f, Level.LosingReasonEnum.Acid_Pond_Hit)]
	public void SteeringDownIntoAKillerLosesTheRace(float diveAt, Level.LosingReasonEnum reason)
	{
		TestSupport.StartHost(2);

		// The log ends with the screen shown after the eight-second wait.
		string lost = SwimToAndDive(diveAt);

		Assert.Equal(reason, CurrentLevel.LosingReason);
		Assert.Contains("LostRestartBtn", lost);
		Assert.Contains("lives: 4", lost);
	}

	[Theory]
	[InlineData("YellowVirus", -1.5f, 0f)]
	[InlineData("GreenVirus", -1.5f, 0f)]
	[InlineData("AcidWall", 0f, -1.5f)]
	[InlineData("AcidPond", 0f, 1.5f)]
	[InlineData("AcidDropGenerator", 0f, -1.5f)]
	public void VirusesAndAcidDrainThePlayerWhoTouchesThem(string hazard, float dx, float dy)
	{
		TestSupport.StartHost(2);
		StartSwimming(1);
		float drained = 0f;
		CurrentLevel.Energy.OnEnergyDecrement += amount => drained += amount;
		// Start point beside the hazard's centre. The velocity below points back along this offset
		// into the hazard.
		Vector3 at = GameObject.Find(hazard).transform.position + new Vector3(dx, dy, 0f);

		// Twelve rounds of ten frames each. The player is put back every round so that it keeps
		// touching the hazard even if pushed away.
		for (int i = 0; i < 12; i++)
		{
			Player.transform.position = at;
			// For YellowVirus the offset is (-1.5, 0), so the velocity is (4.5, 0), heading right
			// into the virus.
			Player.GetComponent<Rigidbody2D>().velocity = new Vector2(-dx, -dy) * 3f;
			TestSupport.Play("frames 10");
		}

		// The message names the hazard and the amount, so a failing case shows which one fell
		// short.
		Assert.True(drained > 5f, hazard + " drained " + drained);
	}

	[Fact]
	public void ArmourStopsTheRedVirusSpeedBoostsAndTheDeepPondKillsARival()
	{
		TestSupport.StartHost(2);
		StartSwimming(3);

		// Placed one unit left of the power-up, then given thirty frames to pick it up.
		Player.transform.position = GameObject.Find("SpeedPowerUp").transform.position - new Vector3(1f, 0f, 0f);
		TestSupport.Play("frames 30");
		Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x > 10f);

		Player.transform.position = GameObject.Find("ArmorPowerUp").transform.position - new Vector3(1f, 0f, 0f);
		TestSupport.Play("frames 10");
		Assert.True(Player.GetComponent<VirusTracker>().ArmorOn);
		// Once the player has come in range, the red virus wanders off its spot.
		Transform red = GameObject.Find("RedVirus").transform;
		Vector3 redStart = red.position;
		// Coming within eight units triggers the virus. The jump 170 units back then leaves it
		// free to move for two seconds.
		Player.transform.position = redStart - new Vector3(8f, 0f, 0f);
		TestSupport.Play("frames 1");
		Player.transform.position = redStart - new Vector3(170f, 0f, 0f);
		TestSupport.Play("wait 2");
		Assert.True(Vector3.Distance(red.position, redStart) > 1f, "red virus at " + red.position);
		// The player is put against the virus where it now is. With armour on, it must still be
		// alive thirty frames later.
		Player.transform.position = red.position - new Vector3(1.5f, 0f, 0f);
		TestSupport.Play("frames 30");
		Assert.False(Player.GetComponent<Sperm>().DeadSperm);

		GameObject rival = Rivals()[0];
		// The rival starts 1.2 above the deep pond, heading down at 5 a second. A disabled
		// collider afterwards marks it as killed.
		rival.transform.position = GameObject.Find("DeepAcidPond").transform.position + new Vector3(0f, 1.2f, 0f);
		rival.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -5f);
		TestSupport.Play("frames 30");
		Assert.False(rival.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void BothAcidPoolsPutTheirBubblesOnTheirSurfaceWhateverTheirHeightAndScale()
	{
		TestSupport.StartHost(2);
		// Both pool types expose a public list field with the same name, so one reflective path
		// fills either.
		foreach (Type poolType in new[] { typeof(StickyPoolSimple), typeof(StickyPool) })
		{
			GameObject pool = new GameObject("ScaledPool");
			// Created inactive, so the pool component's Awake waits until SetActive(true), by
			// which time its bubble list is filled.
			pool.SetActive(false);
			pool.transform.position = new Vector3(300f, -6f, 0f);
			// A y scale of 2 with the centre at -6 puts the surface at -6 + 1 = -5.
			pool.transform.localScale = new Vector3(6f, 2f, 1f);
			pool.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
			pool.AddComponent<BoxCollider2D>();
			FieldInfo bubbles = poolType.GetField("explodingBubblesPrefabs");
			((List<GameObject>)bubbles.GetValue(pool.AddComponent(poolType))).Add(Resources.Load("Race/AcidBubble") as GameObject);
			pool.SetActive(true);

			// The surface is one unit (half of the twice-scaled sprite) above the pool's centre; a
			// one-unit bubble is lowered by its scale, so it sits centred on the surface.
			Transform bubble = pool.GetComponentsInChildren<Transform>().First(child => child.name.StartsWith("AcidBubble"));
			// The bubble's centre must match the surface to three decimals.
			Assert.Equal(-5f, bubble.position.y, 3);
		}
	}

	[Fact]
	public void RivalsRaceAlongTheRoutesAreRankedByDistanceAndTheirFinishIsAnnounced()
	{
		TestSupport.StartHost(2);
		string start = StartSwimming(10);
		// RacersCount includes the player, so taking one away leaves the five rivals.
		Assert.Equal(5, RaceManager.Instance.RacersCount - 1);
		Assert.Contains("rank: 3", TestSupport.Play("show"));
		Assert.Contains("[FMOD] one-shot event:/sx/ui/medal_third", start);
		Assert.Contains("MedalLabelHint: 3rd", TestSupport.Play("show"));

		// Green, the fastest rival, reaches the finish first, while the player still races.
		while (!GameObject.Find("GreenRacer(Clone)").GetComponent<MoveableEntity>().finishedRace)
		{
			TestSupport.Play("frames 10");
		}
		TestSupport.Play("frames 30");

		Assert.True(GameObject.Find("greenwinner").activeInHierarchy);
		Assert.True(GameObject.Find("zfirstpositionmedal").activeInHierarchy);
		Assert.Equal(1, GameObject.Find("GreenRacer(Clone)").GetComponent<MoveableEntity>().racePosition);
	}

	[Fact]
	public void FinishingFirstGivesThreeStarsTheGoldMenuAndOpensTheNextLevel()
	{
		TestSupport.StartHost(0);
		TestSupport.Play("click PlayBtn", "wait 2", "click Level01", "wait 3");
		// Twenty-three seconds of turbo from the corner, then ordinary swimming to the finish.
		string race = TestSupport.Play("click CloseHelperBtn", "wait 5", "press 50 50", "wait 23", "release", "press 900 400", "wait 45", "show");

		Assert.Contains("LevelUpTitle: 1st place: gold!", race);
		Assert.True(GameObject.Find("1stPlace").activeInHierarchy);
		// The tally: the sugars eaten counted up, three stars and the first rank's title.
		Assert.Contains("SugarCounter: " + CurrentLevel.Sugars.Count + "\n", race);
		Assert.Equal(3, GameObject.Find("StartsContainer").GetComponent<StartsManager>().CurrentStarsNumber);
		Assert.Contains("SugarsCountLabel: Co-Pilot", race);
		Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + 2));
		Assert.Equal("true", PlayerPrefs.GetString(GameConstants.LEVEL_FINISHED_PREFEIX + 2));
		Assert.Contains("[Mixpanel] " + GameConstants.FINISH_LEVEL_KEY, race);

		string menu = TestSupport.Play("click LevelUpLevelsBtn", "wait 3", "show");
		Assert.Contains("Level01 (ThreeStars)", menu);
		Assert.Contains("Level02 (NoStars)", menu);
	}

	[Fact]
	public void FinishingBehindTheTopThreeLosesAsTooSlow()
	{
		TestSupport.StartHost(2);

		// Four seconds of swimming, then eight seconds idle, then seventy more: the pause drops
		// the player out of the top three.
		string lost = TestSupport.Play("click CloseHelperBtn", "wait 5", "press 900 400", "wait 4", "release", "wait 8", "press 900 400", "wait 70", "show");

		Assert.True(CurrentLevel.PlayerRank > 3);
		Assert.Equal(Level.LosingReasonEnum.Slow, CurrentLevel.LosingReason);
		Assert.Contains("LostRestartBtn", lost);
		Assert.Contains("lives: 4", lost);
		Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + 2));
	}

	[Fact]
	public void WinningTheLastLevelShowsTheGameFinishedDialog()
	{
		TestSupport.StartHost(11);

		string end = TestSupport.Play("click CloseHelperBtn", "wait 5", "press 50 50", "wait 23", "release", "press 900 400", "wait 45", "show");

		Assert.Contains("GameFinishedLabel: You finished every level!", end);
		Assert.DoesNotContain("LevelUpTitle", end);
	}

	[Fact]
	public void EnergyRisesAndFallsWithinZeroToAHundredAndTheRaceIsLostAtZero()
	{
		TestSupport.StartHost(2);
		// The model is created on its own, but reduceUnitsBy writes the losing reason to the
		// current level, which is why a host is started first.
		EnergyModel energy = new EnergyModel();
		float raised = 0f, reduced = 0f;
		int finished = 0;
		energy.OnEnergyIncrement += amount => raised += amount;
		energy.OnEnergyDecrement += amount => reduced += amount;
		energy.OnEnrgyFinishedEvent += () => finished++;

		// The model starts at 100, since taking away 30 leaves 70. Adding 50 is then clamped back
		// to 100.
		Assert.Equal(70f, energy.reduceUnitsBy(Level.LosingReasonEnum.Energy_Drain, 30f));
		Assert.Equal(100f, energy.raiseUnitsBy(50f));
		energy.SetUnitsValue(120f);
		Assert.Equal(100f, energy.GetEnergyValue());
		Assert.False(energy.hasEnergyUnits(101f));
		// Clamping at 100 does not fire the finished event.
		Assert.Equal(0, finished);

		Assert.Equal(0f, energy.reduceUnitsBy(Level.LosingReasonEnum.Acid_Drop_Hit, 150f));
		// Driving energy to 0 fires the finished event exactly once.
		Assert.Equal(1, finished);
		// The events report the amounts asked for, not the clamped change: raised is 50 and
		// reduced is 30 + 150 = 180, even though 100 was the most energy ever held.
		Assert.Equal(50f, raised);
		Assert.Equal(180f, reduced);
		Assert.Equal(Level.LosingReasonEnum.Acid_Drop_Hit, CurrentLevel.LosingReason);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(4, false)]
	public void RacersAreRankedByDistanceAndOnlyTheTopThreeWin(int finishPosition, bool wins)
	{
		// No host here: the player, race manager and rivals are built by hand.
		TestSupport.Fresh();
		GameObject player = new GameObject("Player");
		player.tag = GameConstants.PLAYER_OBJ_TAG;
		RaceManager race = new GameObject("Race").AddComponent<RaceManager>();
		// finishPosition - 1 rivals at x 10, 20 and so on, with the player at 5 behind them all.
		// For 4 that gives rivals at 10, 20 and 30, and the player ranks 4th.
		Transform[] rivals = new Transform[finishPosition - 1];
		for (int i = 0; i < rivals.Length; i++)
		{
			rivals[i] = new GameObject("Rival" + i).transform;
			rivals[i].position = new Vector3(10f * (i + 1), 0f, 0f);
			race.RegisterRacer(rivals[i]);
		}
		player.transform.position = new Vector3(5f, 0f, 0f);
		int announcedRank = 0;
		bool? won = null;
		race.OnSpermRankPositionChangedEvent += rank => announcedRank = rank;
		race.OnRaceFinishedEvent += playerLost => won = playerLost;

		// One frame lets the manager rank racers and announce the rank.
		Engine.Step();
		Assert.Equal(finishPosition, race.PlayerCurrentPosition);
		Assert.Equal(finishPosition, announcedRank);
		// Moving past every rival makes the player 1st, which shows the rank comes from distance
		// alone.
		player.transform.position = new Vector3(1000f, 0f, 0f);
		Engine.Step();
		Assert.Equal(1, race.PlayerCurrentPosition);

		// The rivals claim finish places first, so the player's claim returns finishPosition
		// whatever its distance rank.
		foreach (Transform rival in rivals)
			race.ClaimWinPosition(rival);
		Assert.Equal(finishPosition, race.ClaimWinPosition(player.transform));
		// The finished event passes true for 3rd place and false for 4th.
		Assert.Equal(wins, won);
		// The level's rank follows the claimed finish place, not the distance rank of 1.
		Assert.Equal(finishPosition, CurrentLevel.PlayerRank);
	}
}
