/*
 * RaceScene: the bare race level built for scene indices 2 to 11. A straight course along x from the
 * player's start (0, 0) to the finish line at Finish, between a floor (camera-limit layer 9) and a roof
 * (layer 10); the rivals spawn at the start and slide along the floor, the player swims the middle.
 * Along the way: sugars, one of each hazard and power-up, a save point, the scene helpers, and the UI
 * root with the panels MenusManager finds by name.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RaceScene
{
	public const float Finish = 260f;

	public static void Build()
	{
		MakeCamera();
		UI(MakeSetup());
		Course();
		Player();
		Hazards();
		Helpers();
		SceneKit.Obj("AndroidBackAction").AddComponent<AndroidBackActionHelper>();
	}

	static GameObject Thing(string name, float x, float y, Transform parent = null, string tag = null, int layer = 0)
	{
		GameObject go = SceneKit.Obj(name, parent, tag, layer);
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		return go;
	}

	static void MakeCamera()
	{
		GameObject cam = SceneKit.Obj("Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<UnityEngine.Camera>().fieldOfView = 60f;
		CameraFollow follow = cam.AddComponent<CameraFollow>();
		follow.minXAndY = new Vector2(-50f, -1f);
		follow.maxXAndY = new Vector2(Finish + 100f, 1f);
		cam.AddComponent<CameraEventsBroadcaster>();
		// Bumpers: the camera keeps 5 units from the floor and roof lines it finds by raycast.
		SceneKit.Obj("Limit_Ref_Down").transform.position = new Vector3(0f, -5f, 0f);
		SceneKit.Obj("Limit_Ref_Up").transform.position = new Vector3(0f, 5f, 0f);
	}

	static void Player()
	{
		RacePrefabs.BuildPlayer(SceneKit.Obj("Sperm"));
		SceneKit.Obj("Gestures").AddComponent<MouseGestures>();

		GameObject count = Thing("CountDownNumber", 0f, 0f, null, "CountDownTag");
		count.AddComponent<CountDownScript>();
		Animator clip = count.AddComponent<Animator>();
		clip.clipLength = 3.2f;
		clip.AddEvent(0.1f, "TickSound");
		clip.AddEvent(3f, "StopCounterAndRemoveIt");
	}

	/// <summary>"Setup" with Setup, AudioManager and the UIActionsManager the buttons call.</summary>
	static UIActionsManager MakeSetup()
	{
		GameObject setup = SceneKit.Obj("Setup");
		Setup s = setup.AddComponent<Setup>();
		s.notificationClip = SceneKit.Clip("notification");
		s.installedIndicators.Add(Indicator(EditorPerformanceIndicator.IndicatorType.WallsPI, "Walls", 0f, 2f, 5f));
		s.installedIndicators.Add(Indicator(EditorPerformanceIndicator.IndicatorType.TimePI, "Time", 60f, 90f, 120f));
		setup.AddComponent<AudioManager>();
		return setup.AddComponent<UIActionsManager>();
	}

	static EditorPerformanceIndicator Indicator(EditorPerformanceIndicator.IndicatorType type, string name, float best, float good, float worst)
	{
		EditorPerformanceIndicator e = new EditorPerformanceIndicator();
		e.type = type;
		e.IndicatorName = name;
		e.compareValues.Add(new ComparisonValue(name + " best", best, 100f));
		e.compareValues.Add(new ComparisonValue(name + " good", good, 50f));
		e.compareValues.Add(new ComparisonValue(name + " worst", worst, 0f));
		return e;
	}

	static void Course()
	{
		float length = Finish + 260f;
		GameObject floor = Thing("Floor", Finish / 2f + 80f, -6f, null, "CollidableEnv", 9);
		floor.transform.localScale = new Vector3(length, 1f, 1f);
		floor.AddComponent<BoxCollider2D>();
		GameObject roof = Thing("Roof", Finish / 2f + 80f, 6f, null, "CollidableEnv", 10);
		roof.transform.localScale = new Vector3(length, 1f, 1f);
		roof.AddComponent<BoxCollider2D>();

		// Rivals: spawned just ahead of the start when the player swims into the pool's trigger, all of
		// them before the countdown object hands over (player past viewport x 0.1, about x = 13).
		GameObject pool = SceneKit.Obj("SpawnPool", null, "SpawnPool");
		pool.transform.position = new Vector3(10f, -3f, 0f);
		CircleCollider2D area = pool.AddComponent<CircleCollider2D>();
		area.isTrigger = true;
		area.radius = 5f;
		EntitySpawner spawner = pool.AddComponent<EntitySpawner>();
		List<GameObject> racers = new List<GameObject>();
		foreach (string name in RacePrefabs.Racers)
			racers.Add(Resources.Load("Race/" + name) as GameObject);
		spawner.entities = racers.ToArray();
		spawner.spawnDelay = 0f;
		spawner.spawnTime = 0.1f;
		spawner.maxEntitiesToSpawn = racers.Count;
		spawner.IntelligenceFactor = 1;

		// Routes well above the floor and past the finish, so the rivals always push forward.
		GameObject wps = SceneKit.Obj("WayPoints");
		WayPointsController controller = wps.AddComponent<WayPointsController>();
		controller.routes = new List<Transform>();
		for (int r = 1; r <= 2; r++)
		{
			Transform route = SceneKit.Obj("Route" + r, wps.transform).transform;
			for (float x = 100f * r; x < Finish + 400f; x += 150f)
			{
				GameObject wp = SceneKit.Obj("WayPoint", route);
				wp.transform.position = new Vector3(x, 1f + r, 0f);
				wp.AddComponent<WayPoint>().route = r;
			}
			controller.routes.Add(route);
		}

		// Sugars in columns across the water (a held press zigzags between floor and roof), and a group
		// picked up by SugarMoleculesChecker.
		Transform sugars = SceneKit.Obj("Sugars parent").transform;
		float[] sugarX = { 18f, 43f, 65f, 101f, 137f, 180f, 209f, 238f };
		int n = 0;
		foreach (float x in sugarX)
		{
			for (float y = -4.5f; y < 5f; y += 4.5f)
			{
				GameObject sugar = Thing("Sugar" + (++n), x, y, sugars);
				sugar.AddComponent<Animator>().AddEvent("eaten", 0.3f, "finishedEatenAnimation");
				sugar.AddComponent<SugarMolecule>();
			}
		}
		GameObject group = SceneKit.Obj("SugarsGroup");
		group.AddComponent<SugarMoleculesChecker>();
		for (int i = 0; i < 3; i++)
			Thing("GroupSugar" + (i + 1), 83f, -4.5f + 4.5f * i, group.transform).AddComponent<Animator>();

		GameObject save = SceneKit.Obj("SavePoint");
		save.transform.position = new Vector3(115f, 0f, 0f);
		save.AddComponent<BoxCollider2D>().size = new Vector2(1f, 12f);
		save.AddComponent<SavePoint>();

		GameObject finish = Thing("FinishLine", Finish, 0f, null, "FinishLine");
		finish.AddComponent<BoxCollider2D>().size = new Vector2(1f, 12f);
		finish.GetComponent<BoxCollider2D>().isTrigger = true;
		finish.AddComponent<LevelFinishedPoint>();
	}

	static GameObject Body(GameObject go, bool kinematic, bool trigger, float radius = 0.5f)
	{
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		body.isKinematic = kinematic;
		CircleCollider2D col = go.AddComponent<CircleCollider2D>();
		col.radius = radius;
		col.isTrigger = trigger;
		return go;
	}

	static void Hazards()
	{
		// On the swimming line: speed, a yellow virus, armour (which absorbs the green virus).
		GameObject speed = Thing("SpeedPowerUp", 32f, 0f);
		speed.AddComponent<BoxCollider2D>().isTrigger = true;
		speed.AddComponent<SpeedPowerUp>().duration = 1f;

		GameObject yellow = Body(Thing("YellowVirus", 72f, 0f), true, false);
		yellow.AddComponent<Animator>();
		Thing("VirusEye", 72f, 0.2f, yellow.transform);
		Thing("VirusEyeBra", 72f, 0.4f, yellow.transform);
		yellow.AddComponent<OneShootMovement>().yAngle = 180f;
		YellowVirus yv = yellow.AddComponent<YellowVirus>();
		yv.duration = 3f;
		yv.EnegryEffectDrainAmount = 10f;

		GameObject armor = Thing("ArmorPowerUp", 144f, 0f);
		armor.AddComponent<BoxCollider2D>().isTrigger = true;
		armor.AddComponent<Animator>();
		armor.AddComponent<ArmorPowerUp>().duration = 10f;

		GameObject green = Body(Thing("GreenVirus", 173f, -4f), true, false);
		green.AddComponent<Animator>();
		GreenVirus gv = green.AddComponent<GreenVirus>();
		gv.duration = 3f;
		gv.EnegryEffectDrainAmount = 15f;

		// The killers sit low in the water, between the roof a held press swims along and the floor the
		// rivals slide on: a player who steers down into them is hit (the sticky pool lies on the floor,
		// where only the player is caught). Clear of x 160-200, where the acid wall pushes the swimmer down.
		GameObject red = Body(Thing("RedVirus", 205f, -2.5f), true, false, 1f);
		red.AddComponent<Animator>();
		red.AddComponent<RedVirus>().enemyRange = 10f;

		GameObject wbc = Thing("StationaryWBC", 225f, -2.5f);
		wbc.AddComponent<CircleCollider2D>().isTrigger = true;
		wbc.AddComponent<StationaryWBC>();
		GameObject tentacle = Thing("tentecle", 225f, -2f, wbc.transform);
		Animator grab = tentacle.AddComponent<Animator>();
		grab.AddEvent("ShouldExpand", 0.3f, "setDistanceFromSperm");
		grab.AddEvent("ShouldExpand", 0.8f, "didCatch");
		tentacle.AddComponent<WBCTentecle>();
		GameObject scare = SceneKit.Obj("ScareRange", wbc.transform);
		scare.transform.position = wbc.transform.position;
		CircleCollider2D range = scare.AddComponent<CircleCollider2D>();
		range.isTrigger = true;
		range.radius = 1f;
		scare.AddComponent<ScareRangeHandler>();
		Thing("WBCEye", 225f, -2.2f, wbc.transform).AddComponent<WBCEye>();

		GameObject wall = Thing("AcidWall", 166f, 5f, null, "CollidableEnv");
		wall.transform.localScale = new Vector3(4f, 1f, 1f);
		wall.AddComponent<BoxCollider2D>();
		wall.AddComponent<AcidWallAffector>();

		// Near the floor: acid drops and the acid pond (sunk level with the floor).
		GameObject dropper = Thing("AcidDropGenerator", 216f, -3.5f);
		Animator drip = dropper.AddComponent<Animator>();
		drip.clipLength = 2f;
		drip.loop = true;
		drip.AddEvent(1f, "GenerateAcidDrop");
		dropper.AddComponent<AcidDropGenerator>().acidDropPrefab = Resources.Load("Race/AcidDrop") as GameObject;

		GameObject pond = Thing("AcidPond", 130f, -6f);
		pond.transform.localScale = new Vector3(6f, 1f, 1f);
		pond.AddComponent<BoxCollider2D>();
		pond.AddComponent<StickyPoolSimple>().explodingBubblesPrefabs.Add(Resources.Load("Race/AcidBubble") as GameObject);

		// A deep acid pond in the water kills a rival (and drains a player of all energy).
		GameObject deep = Thing("DeepAcidPond", 150f, -2.5f);
		deep.transform.localScale = new Vector3(3f, 1f, 1f);
		deep.AddComponent<BoxCollider2D>();
		deep.AddComponent<StickyPoolSimple>().hurtUnits = 100f;

		GameObject sticky = Thing("StickyPool", 245f, -5.5f);
		sticky.transform.localScale = new Vector3(4f, 1f, 1f);
		sticky.AddComponent<BoxCollider2D>().isTrigger = true;
		sticky.AddComponent<StickyPool>();
	}

	static void Helpers()
	{
		// Parallax background with one decoration, and fog.
		GameObject back = Thing("ParallaxLayer", 0f, 0f);
		back.transform.position = new Vector3(0f, 0f, 20f);
		back.transform.localScale = new Vector3(80f, 14f, 1f);
		GameObject decor = Thing("ParallaxDecor", 30f, 3f);
		Parallax3D.InternalTransformData layer = new Parallax3D.InternalTransformData();
		layer.transform = back.transform;
		layer.zDistance = 20f;
		Parallax3D.RandomTransform random = new Parallax3D.RandomTransform();
		random.transform = decor.transform;
		layer.randomTransforms = new List<Parallax3D.RandomTransform> { random };
		SceneKit.Obj("Parallax").AddComponent<Parallax3D>().transformationArray.Add(layer);

		GameObject smoke = SceneKit.Obj("Smoke");
		smoke.transform.position = new Vector3(0f, 0f, 5f);
		smoke.AddComponent<SmokeEffect>().smoke = SceneKit.BlankSprite();

		// Course pieces shown and hidden around the player.
		Transform rocks = SceneKit.Obj("TerrainDecor").transform;
		SceneKit.Obj("F_Fillers", rocks);
		Transform plants = SceneKit.Obj("Plants").transform;
		for (int i = 0; i < 12; i++)
		{
			Thing("Rock" + (i + 1), 15f + 25f * i, -5.2f, rocks);
			Thing("Plant" + (i + 1), 25f + 25f * i, 5.2f, plants);
		}
		rocks.gameObject.AddComponent<TerrainCullFacility>();
		plants.gameObject.AddComponent<ActivateDeactivateScript>();

		GameObject zoom = SceneKit.Obj("CameraZChanger");
		zoom.transform.position = new Vector3(108f, 0f, 0f);
		BoxCollider2D zoomArea = zoom.AddComponent<BoxCollider2D>();
		zoomArea.size = new Vector2(1f, 12f);
		zoomArea.isTrigger = true;
		zoom.AddComponent<CameraZChanger>().newZValue = 64f;

		GameObject zoomTrigger = SceneKit.Obj("CameraZoomTrigger");
		zoomTrigger.transform.position = new Vector3(187f, 0f, 0f);
		BoxCollider2D zoomTriggerArea = zoomTrigger.AddComponent<BoxCollider2D>();
		zoomTriggerArea.size = new Vector2(1f, 12f);
		zoomTriggerArea.isTrigger = true;
		zoomTrigger.AddComponent<CameraZoomTrigger>();

		Thing("PlayerGlow", 0f, 0f).AddComponent<FollowPlayer>().offset = new Vector3(0f, 0f, 0.1f);
		Thing("FloatingCell", 50f, 3f).AddComponent<UpDownMovement>().yDistance = 1f;

		GameObject light = Thing("BlinkingLight", 58f, -4.8f);
		light.AddComponent<Animator>().AddEvent(1f, "StopAnimation");
		light.AddComponent<StopAnimatorScript>();
		Animator bubbles = Thing("Bubbles", 94f, -5f).AddComponent<Animator>();
		bubbles.clipLength = 3f;
		bubbles.loop = true;
		bubbles.AddEvent(2f, "PlayPopSound");
		bubbles.gameObject.AddComponent<RandomizeAnimation>();

		GameObject sparkles = SceneKit.Obj("SugarSparkles");
		sparkles.AddComponent<ParticleSystem>();
		sparkles.AddComponent<ParticleSystemRenderer>();
		sparkles.AddComponent<SetParticleSortingLayer>().sortingLayerOrder = 5;
		GameObject acidParticles = SceneKit.Obj("AcidParticles");
		acidParticles.AddComponent<ParticleSystem>();
		acidParticles.AddComponent<ParticleSystemRenderer>();
		acidParticles.AddComponent<ParticleSysSLayer>();

		// An acid stretch piece in view at the start: a press stretches it until it starts to come
		// off, the release lets it go and it hides.
		GameObject stretch = Thing("AcidStretch", 24f, 4f);
		stretch.AddComponent<BoxCollider2D>().isTrigger = true;
		Animator pull = stretch.AddComponent<Animator>();
		pull.AddEvent("stretch", 0.5f, "startedDeattach");
		pull.AddEvent("surrender", 0.5f, "hideMe");
		stretch.AddComponent<AcidStretch>();
	}

	static GameObject UiSprite(string name, Transform parent, string spriteName = null)
	{
		GameObject go = SceneKit.Obj(name, parent, null, 5);
		go.AddComponent<UISprite>().spriteName = spriteName != null ? spriteName : name;
		return go;
	}

	static void UI(UIActionsManager actions)
	{
		GameObject root = SceneKit.UiRoot();
		Transform ui = root.transform;
		root.GetComponentInChildren<UnityEngine.Camera>().gameObject.AddComponent<NGUICameraFix>();
		SceneKit.Obj("RootUI", ui, null, 5).AddComponent<NGUIDisplayBounds>();
		SceneKit.Panel("IIPanel", ui);

		// A button wired to one of UIActionsManager's handlers, or (method null) one whose own script handles OnClick.
		System.Func<string, Transform, string, string, GameObject> button = (name, parent, caption, method) =>
		{
			GameObject b = SceneKit.Button(name, parent, caption);
			if (method != null)
				SceneKit.Wire(b, actions, method);
			return b;
		};

		Transform inGame = SceneKit.Panel("InGameMenuPanel", ui).transform;
		button("PauseBtn", inGame, "Pause", "PauseGame");
		UiSprite("TurboButton", inGame, "TurboBtn").AddComponent<TurboButton>();
		SceneKit.Label("LivesLabel", inGame).gameObject.AddComponent<SugarHUD>();
		GameObject start = UiSprite("StartLevelBtn", inGame);
		start.AddComponent<BoxCollider>();
		start.AddComponent<UIImageButton>();
		start.AddComponent<StartLevelButton>();

		Transform paused = SceneKit.Panel("PausedMenu", ui).transform;
		SceneKit.Label("PausedTitle", paused, "Paused");
		button("ResumeBtn", paused, "Resume", "ResumeGame");
		button("RestartBtn", paused, "Restart", "RestartCurrentLevel");
		button("HomeBtn", paused, "Home", "GoHome");
		button("LevelsBtn", paused, "Levels", "GoToLevels");
		button("PinchSettingsBtn", paused, "Settings", null).AddComponent<PinchSettingsScript>();
		button("LatestSavePointBtn", paused, "Last save point", null).AddComponent<LatestSavePointScript>();

		Transform pinch = SceneKit.Panel("PinchSettings", ui).transform;
		string[] sliders = { "XForceSlider", "YForceSlider", "GravitySlider", "DragSlider", "MaxXSlider", "MaxYSlider" };
		string[] values = { "XForceValue", "YForceValue", "GravityValue", "DeagValue", "MaxXValue", "MaxYValue" };
		for (int i = 0; i < sliders.Length; i++)
		{
			SceneKit.Label(values[i], pinch);
			GameObject slider = SceneKit.Obj(sliders[i], pinch, null, 5);
			slider.AddComponent<UISlider>();
			slider.AddComponent<PinchSettinngsSliders>();
		}
		button("PredefinedSettings1", pinch, "Preset 1", null).AddComponent<PredefinedSettings>();
		button("PredefinedSettings2", pinch, "Preset 2", null).AddComponent<PredefinedSettings>();
		button("Option0", pinch, "Turbo: corner", null).AddComponent<MovementOptionsSettings>();
		button("Option1", pinch, "Turbo: fast swipe", null).AddComponent<MovementOptionsSettings>();
		button("ApplySettingsBtn", pinch, "Apply", "ApplyPinSettings");

		Transform levelUp = SceneKit.Panel("LevelUpMenu", ui).transform;
		Transform medals = SceneKit.Obj("WinMedalsPanel", levelUp, null, 5).transform;
		LevelUpUI levelUpUI = medals.gameObject.AddComponent<LevelUpUI>();
		levelUpUI.statusLbl = SceneKit.Label("LevelUpTitle", medals);
		levelUpUI.statusTitles = new string[] { "1st place: gold!", "2nd place: silver!", "3rd place: bronze!", "4th place", "5th place", "6th place" };
		UiSprite("1stPlace", medals);
		UiSprite("2ndPlace", medals);
		UiSprite("3rdPlace", medals);
		GameObject medalAnim = UiSprite("MedalAnim", medals);
		medalAnim.AddComponent<Animator>().AddEvent(0.6f, "StopAnimation");
		medalAnim.AddComponent<MedalAnimationScript>();
		UiSprite("WShine", SceneKit.Panel("WShinePanel", levelUp).transform);
		Transform stars = SceneKit.Obj("StartsContainer", levelUp, null, 5).transform;
		StartsManager starsManager = stars.gameObject.AddComponent<StartsManager>();
		for (int i = 1; i <= 3; i++)
			UiSprite("StarFull" + i, stars).SetActive(false);
		Transform animated = SceneKit.Obj("AnimatedStars", stars, null, 5).transform;
		starsManager.animatedStarsContainer = animated;
		UIAtlas atlas = SceneKit.Obj("StarAtlas", levelUp, null, 5).AddComponent<UIAtlas>();
		for (int i = 1; i <= 3; i++)
			atlas.spriteList.Add(new UISpriteData { name = "StarAnim" + i, width = 64, height = 64 });
		for (int i = 1; i <= 3; i++)
		{
			GameObject star = UiSprite("Star" + i, animated, "StarAnim1");
			star.GetComponent<UISprite>().atlas = atlas;
			StarAnimation anim = star.AddComponent<StarAnimation>();
			anim.StarsManagerContainer = stars;
			SceneKit.Set(anim, "mPrefix", "StarAnim");
		}
		SceneKit.Label("SugarsCountLabel", levelUp).gameObject.AddComponent<SugarsCountShowController>().statusTitles =
			new string[] { "Co-Pilot", "Lieutenant", "Captain" };
		SceneKit.Label("SugarCounter", levelUp, "0").gameObject.AddComponent<SugarVisualCounter>();
		button("NextLevelBtn", levelUp, "Next level", null).AddComponent<NextLevelBtn>();
		button("LoadNextLevelBtn", levelUp, "Next scene", null).AddComponent<LoadNextLevelScript>();
		button("LevelUpRestartBtn", levelUp, "Play again", "RestartCurrentLevel");
		button("LevelUpLevelsBtn", levelUp, "Levels", "GoToLevels");

		Transform lost = SceneKit.Panel("LostMenu", ui).transform;
		SceneKit.Label("StatusLabel", lost);
		ShowLosingReasonController reason = SceneKit.Label("ReasonLabel", lost).gameObject.AddComponent<ShowLosingReasonController>();
		reason.energyDrainedTitle = "Out of energy";
		reason.caughtByTentacleTitle = "Caught by a white blood cell";
		reason.slowPlayerTitle = "Too slow";
		button("LostRestartBtn", lost, "Try again", "RestartCurrentLevel");
		button("LostLevelsBtn", lost, "Levels", "GoToLevels");

		UiSprite("LoadingImage", ui);

		Transform notes = SceneKit.Panel("InGameNotificationPanel", ui).transform;
		Transform winners = SceneKit.Obj("WinnersPanel", notes, null, 5).transform;
		foreach (string name in new string[] { "bluewinner", "greenwinner", "orangewinner", "purplewinner",
			"zfirstpositionmedal", "zsecondpositionmedal", "zthirdpositionmedal" })
			UiSprite(name, winners);
		SceneKit.Panel("zzflagpanel", winners);

		GameObject medalsPanel = SceneKit.Panel("MedalsPanel", ui);
		medalsPanel.AddComponent<Animator>().AddEvent("rank", 0.2f, "RankChangedEvent");
		medalsPanel.AddComponent<MedalsController>();
		SceneKit.Label("MedalLabelHint", SceneKit.Panel("MedalsHintPanel", medalsPanel.transform).transform);

		GameObject energyPanel = SceneKit.Panel("EnergyPanel", ui);
		energyPanel.AddComponent<Animator>().AddEvent("decEnergy", 0f, "PlayEnergyLowAlertSound");
		energyPanel.AddComponent<EnergyGlowScriptHolder>();
		GameObject barObject = SceneKit.Obj("EnergyBar", energyPanel.transform, null, 5);
		EnergyBar bar = barObject.AddComponent<EnergyBar>();
		bar.blueEnergyBar = UiSprite("BlueBar", barObject.transform).GetComponent<UISprite>();
		bar.redEnergyBar = UiSprite("RedBar", barObject.transform).GetComponent<UISprite>();
		bar.whiteEnergyBar = UiSprite("WhiteBar", barObject.transform).GetComponent<UISprite>();
		SceneKit.Obj("EnergyHintItem", energyPanel.transform, null, 5).AddComponent<UI2DSprite>();
		GameObject glow = SceneKit.Obj("EnergyGlow", energyPanel.transform, null, 5);
		glow.AddComponent<UI2DSprite>().material = new Material((Shader)null);
		glow.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		glow.AddComponent<NGuiUnity2dAnimEnabler>();
		glow.AddComponent<ClipAreaShaderFixAtlas>();
		glow.AddComponent<Animator>();
		glow.AddComponent<EnergyFeedback>();

		Transform finished = SceneKit.Panel("GameFinishedPopup", ui).transform;
		SceneKit.Label("GameFinishedLabel", finished, "You finished every level!");
		button("GameFinishedLevelsBtn", finished, "Levels", "GoToLevels");

		Transform hint = SceneKit.Panel("HintPanel", ui).transform;
		PlatformHintSelector selector = hint.gameObject.AddComponent<PlatformHintSelector>();
		selector.MobileHint = SceneKit.Label("MobileHint", hint, "Touch and hold to swim").gameObject;
		selector.PCWebHint = SceneKit.Label("PCWebHint", hint, "Click and hold to swim").gameObject;
		button("HideHintBtn", hint, "OK", null).AddComponent<HidePanelScript>();
	}
}
