/*
 * The web sound backend, played through the host as the web player; then the components that a
 * scene may hold but the game's own scenes don't: each test builds a few objects on the engine
 * stand-in, runs frames with the input the components read, and checks what they do (positions, object
 * counts, Time.timeScale, printed lines).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ComponentsTests
{
	/// <summary>
	/// xUnit makes a new instance of this class for every test, so TestSupport.Fresh runs before
	/// each one.
	/// </summary>
	public ComponentsTests()
	{
		TestSupport.Fresh();
	}

	[Fact]
	public void OnTheWebPlayerTheGamesSoundsAndMusicPlayOnAudioSourcesNotFMOD()
	{
		// The manager's flags are static and outlive Engine.Reset: start as a fresh process would.
		SetStatic(typeof(WebSoundManager), "created", false);
		SetStatic(typeof(WebSoundManager), "playMainMenuMusicForOnce", false);
		SetStatic(typeof(WebSoundManager), "inMenu", true);
		// Application.platform is static, so the old value is saved here and put back in the
		// finally block, even when the test fails.
		RuntimePlatform platform = Application.platform;
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		// The same input script is replayed three times, so the logs of the normal, silent and
		// music-only races can be compared.
		string[] race = { "click PlayBtn", "click Level01", "click CloseHelperBtn", "wait 5", "press 900 400", "wait 10", "release" };
		string log, toggles, silentRace, restart, musicOn;
		try
		{
			// Startup, the race, then pausing and going home, all gathered into one log.
			log = TestSupport.Capture(() => TestSupport.StartHost(0)) + TestSupport.Play(race) + TestSupport.Play("click PauseBtn", "click HomeBtn");
			log += TestSupport.Capture(() =>
			{
				// The two sound events are played directly to check that they become one-shots on
				// audio sources.
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN);
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN);
			});
			// Music, then sounds, off at home: the menu music stops at once, the race is silent.
			toggles = TestSupport.Play("click OptionsBtn", "click SoundBtn", "click SfxBtn");
			silentRace = TestSupport.Play(race);
			// A new start on those flags: no music until it is switched on; sounds stay off.
			SetStatic(typeof(WebSoundManager), "created", false);
			SetStatic(typeof(WebSoundManager), "playMainMenuMusicForOnce", false);
			// The engine is reset without clearing the manager's stored music and sound choices,
			// so the restart reads the flags that were set just above.
			Engine.Reset();
			restart = TestSupport.Capture(() => HostGame.Start(0));
			musicOn = TestSupport.Play("click OptionsBtn", "click SoundBtn") + TestSupport.Play(race);
		}
		finally
		{
			Application.platform = platform;
		}

		Assert.DoesNotContain("[FMOD]", log);
		string[] expected = { "[Audio] play menuMusic", "[Audio] stop menuMusic", "[Audio] play mainMusic1", "[Audio] one-shot countdownClip",
			"[Audio] one-shot raceStartClip", "[Audio] play swimNormal", "[Audio] stop swimNormal", "[Audio] stop mainMusic1",
			"[Audio] play menuMusic", "[Audio] one-shot virus_red_seen", "[Audio] one-shot virus_yellow_seen" };
		// The expected lines must appear in this order, but other audio lines may come between
		// them.
		List<string> audio = Lines(log, "[Audio]");
		int at = 0;
		foreach (string line in expected)
		{
			// IndexOf searches from the slot after the last match. With audio [a, x, b] and
			// expected [a, b], a gives at = 1 and b gives at = 3; a missing line returns -1, so at
			// becomes 0 and the assertion fails.
			at = audio.IndexOf(line, at) + 1;
			Assert.True(at > 0, line + ", in this order, in: " + string.Join(" | ", audio));
		}
		// An exact match: each menu click plays the select sound, and turning music off stops the
		// menu music before the third click.
		Assert.Equal(new[] { "[Audio] one-shot selectSoundClip", "[Audio] one-shot selectSoundClip", "[Audio] stop menuMusic",
			"[Audio] one-shot selectSoundClip" }, Lines(toggles, "[Audio]"));
		Assert.Empty(Lines(silentRace + restart, "[Audio]"));
		// With only music on, the race still switches from menu music to game music, and there are
		// no one-shots because sounds stay off.
		Assert.Equal(new[] { "[Audio] play menuMusic", "[Audio] stop menuMusic", "[Audio] play mainMusic1" }, Lines(musicOn, "[Audio]"));
	}

	[Fact]
	public void BothSwimmersBoostThenSwimRightWhileTheRightArrowIsHeld()
	{
		GameObject holder = new GameObject("Holder");
		GameObject swimmer3d = new GameObject("Sperm3d");
		swimmer3d.transform.parent = holder.transform;
		swimmer3d.AddComponent<Rigidbody>();
		swimmer3d.AddComponent<SpermController>();
		GameObject swimmer2d = new GameObject("Sperm2d");
		swimmer2d.AddComponent<Rigidbody2D>().gravityScale = 0f;
		swimmer2d.AddComponent<SpermController2d>();

		// The key stays held through all three runs below.
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.RunSeconds(1f);

		// Boost: both swimmers go at 4 x 10 units a second.
		Assert.InRange(swimmer3d.transform.position.x, 36f, 44f);
		Assert.InRange(swimmer2d.transform.position.x, 36f, 44f);

		// The extra 1.5 s lets the boost end before the baseline is taken for the one-second
		// measurement.
		Engine.RunSeconds(1.5f);
		float x3d = swimmer3d.transform.position.x, x2d = swimmer2d.transform.position.x;
		Engine.RunSeconds(1f);

		// After the boost: 10 units a second, nose eased up toward +10 (3d) and +30 degrees (2d).
		Assert.InRange(swimmer3d.transform.position.x - x3d, 8.5f, 11.5f);
		// The upper bounds leave a hundredth of a degree of slack for a swimmer that has fully
		// reached its target angle.
		Assert.InRange(swimmer3d.transform.eulerAngles.z, 5f, 10.01f);
		Assert.InRange(swimmer2d.transform.position.x - x2d, 8.5f, 11.5f);
		Assert.InRange(swimmer2d.transform.eulerAngles.z, 5f, 30.01f);
	}

	[Fact]
	public void SteeringEntitiesHeadForANearTargetAndTheOldOneDiesAfterThreeSeconds()
	{
		GameObject player = Obj("Player", 5f, 0f);
		player.tag = GameConstants.PLAYER_OBJ_TAG;
		OldMovableEntity old = Obj("Old", 2f, 0f).AddComponent<OldMovableEntity>();
		old.target = player.transform;
		EntitySteering steering = Obj("Steering", 0f, 3f).AddComponent<EntitySteering>();
		steering.target = player.transform;
		// The straight-line steerer finds its own target: the nearest racer or the player.
		EntityStraitLineStreering straight = Obj("Straight", 0f, 0f).AddComponent<EntityStraitLineStreering>();
		straight.accel = 60f;

		Engine.RunSeconds(1f);

		Assert.NotEqual(new Vector3(2f, 0f, 0f), old.transform.position);
		Assert.True(steering.transform.position.x > 0.01f, "steering at " + steering.transform.position);
		// With accel 60, about one unit is covered in the first second.
		Assert.InRange(straight.transform.position.x, 0.8f, 1.1f);
		Assert.Equal(0f, straight.transform.position.y, 3);

		// After 3.5 s in total, past the three-second life; == null is true for a destroyed object
		// because UnityEngine.Object overloads it.
		Engine.RunSeconds(2.5f);
		Assert.True(old == null);
	}

	[Fact]
	public void FreeMoversDriftRightAndOtherSpermFollowsItsRoute()
	{
		GameObject player = Obj("Player", 20f, 0f);
		player.tag = GameConstants.PLAYER_OBJ_TAG;
		NoPhysicsMovableEntity drifter = Obj("Drifter", 0f, 0f).AddComponent<NoPhysicsMovableEntity>();
		// Only the drifter is kept alive, so the lagger, left at the default, is destroyed within
		// the second.
		drifter.killOnLagging = false;
		NoPhysicsMovableEntity lagger = Obj("Lagger", 0f, 5f).AddComponent<NoPhysicsMovableEntity>();

		GameObject routes = Obj("Routes", 0f, 0f);
		// The routes object is inactive while the controller is added and given its list, so the
		// controller starts up, on activation, with the routes already set.
		routes.SetActive(false);
		GameObject route = Obj("Route", 0f, 0f);
		route.transform.parent = routes.transform;
		Obj("WP1", 4f, 3f).transform.parent = route.transform;
		Obj("WP2", 8f, 0f).transform.parent = route.transform;
		routes.AddComponent<WayPointsController>().routes = new List<Transform> { route.transform };
		routes.SetActive(true);
		GameObject racer = Obj("Racer", 0f, 0f);
		racer.AddComponent<Rigidbody2D>();
		racer.AddComponent<OtherSperm>();
		// An attacker charges the player who is inside its trigger.
		player.AddComponent<BoxCollider2D>();
		GameObject attacker = Obj("Attacker", 0f, -4f);
		attacker.AddComponent<Rigidbody2D>();
		// Radius 25 reaches the player: from (0, -4) to (20, 0) is sqrt(400 + 16) ≈ 20.4.
		attacker.AddComponent<CircleCollider2D>().radius = 25f;
		attacker.GetComponent<CircleCollider2D>().isTrigger = true;
		attacker.AddComponent<OtherSperm>().attacker = true;

		string log = TestSupport.Capture(() => Engine.RunSeconds(1f));

		Assert.InRange(drifter.transform.position.x, 4.5f, 10f);
		Assert.Equal(0f, drifter.transform.position.y);
		Assert.True(lagger == null);
		Assert.Contains("Racer got route 0 will attack: False", log);
		Assert.True(racer.transform.position.x > 1f && racer.transform.position.y > 0f, "racer at " + racer.transform.position);
		Assert.True(attacker.transform.position.x > 10f && attacker.transform.position.y > -3f, "attacker at " + attacker.transform.position);
	}

	[Fact]
	public void EntityFactoryAndSpawnerSpawnTheirPrefabs()
	{
		GameObject blob = Engine.NewPrefab(null, "Blob");
		GameObject foe = Engine.NewPrefab(null, "Foe");
		EntityFactory factory = Obj("Factory", 0f, 0f).AddComponent<EntityFactory>();
		factory.entityToCreateObject = blob;
		factory.target = Obj("Target", 2f, 0f).transform;
		factory.itemsCount = 3;
		Spawner spawner = Obj("Spawner", 10f, 0f).AddComponent<Spawner>();
		spawner.enemies = new[] { foe };
		// With a 0.5 s delay and one spawn a second, 2.6 s gives spawns at 0.5, 1.5 and 2.5, which
		// is three foes.
		spawner.spawnDelay = 0.5f;
		spawner.spawnTime = 1f;
		GameObject sparks = Obj("Sparks", 10f, 0f);
		sparks.transform.parent = spawner.transform;
		ParticleSystem particles = sparks.AddComponent<ParticleSystem>();

		Engine.RunSeconds(2.6f);

		List<GameObject> blobs = Named("Blob(Clone)");
		Assert.Equal(3, blobs.Count);
		Assert.All(blobs, b => Assert.InRange(b.transform.position.x, -1f, 1f));
		List<GameObject> foes = Named("Foe(Clone)");
		Assert.Equal(3, foes.Count);
		// Foes appear exactly at the spawner's position.
		Assert.All(foes, f => Assert.Equal(new Vector3(10f, 0f, 0f), f.transform.position));
		Assert.True(particles.isPlaying);
	}

	[Fact]
	public void PhysicsWorldFillsItsGridAndDeactivatesCellsFarFromTheCamera()
	{
		GameObject cell = Engine.NewPrefab(null, "Cell");
		cell.AddComponent<MeshRenderer>();
		cell.AddComponent<Rigidbody>();
		Camera camera = MainCamera(new Vector3(0f, 0f, -10f));
		Obj("World", 0f, 0f).AddComponent<PhysicsWorld>().prefabToCreate = cell;

		// A single frame builds the whole grid.
		Engine.Step();

		List<GameObject> cells = Named("Cell(Clone)");
		Assert.Equal(400, cells.Count);
		// The cells' x values are 0 to 19, and there are 400 cells, so the grid has twenty
		// columns.
		Assert.Equal(Enumerable.Range(0, 20).Select(i => (float)i), cells.Select(c => c.transform.position.x).Distinct().OrderBy(x => x));
		Assert.All(cells, c => Assert.Equal(0.001f, c.GetComponent<Rigidbody>().mass));
		Assert.All(cells, c => Assert.True(c.activeSelf));

		// Moving the camera 20 units left puts part of the grid outside the 30-unit range; the two
		// Contains checks show the move really splits it.
		camera.transform.position = new Vector3(-20f, 0f, -10f);
		Engine.Step();

		Assert.All(cells, c => Assert.Equal(Vector3.Distance(c.transform.position, camera.transform.position) <= 30f, c.activeSelf));
		Assert.Contains(cells, c => c.activeSelf);
		Assert.Contains(cells, c => !c.activeSelf);
	}

	[Fact]
	public void InGameUIsButtonsPauseAndStoreTheChosenTapOption()
	{
		InGameUI ui = Obj("UI", 0f, 0f).AddComponent<InGameUI>();
		List<float> gravity = new List<float>();
		ui.OnGravityScaleChangeEvent += gravity.Add;
		// One frame first, so the component has started before any press.
		Engine.Step();

		Press("Settings");
		// Each Press is its own frame, so the pause can be seen before the next click.
		Assert.Equal(0f, Time.timeScale);
		Press("Tap Settings");
		// Option 3 is index 2, because options are counted from zero.
		Press("Option 3");
		Press("Done");

		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, ui.getSelectedTapMovementoption());
		Assert.Equal(2, PlayerPrefs.GetInt("TapMoveOption"));
		// Exactly one gravity change is raised, for the chosen option.
		Assert.Equal(new[] { GameConstants.GetGravityScaleValue(2) }, gravity);
	}

	[Fact]
	public void PauserTogglesTheTimeScaleOnEachReleaseOfP()
	{
		Obj("Pauser", 0f, 0f).AddComponent<Pauser>();
		Engine.Step();

		// A tap is one frame held down and one frame released; the toggle happens on the release.
		TapKey(KeyCode.P);
		Assert.Equal(0f, Time.timeScale);
		TapKey(KeyCode.P);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SampleInfosButtonOpensTheITweenAddress()
	{
		Obj("Info", 0f, 0f).AddComponent<SampleInfo>();

		// The button's label is the address itself, and opening it is logged by Application.
		string log = TestSupport.Capture(() => Press("http://itween.pixelplacement.com"));

		Assert.Contains("[Application] open http://itween.pixelplacement.com", log);
	}

	[Fact]
	public void InputHandlerLogsTapsSwipesAndStationaryFingersFromTheMouse()
	{
		GameObject input = Obj("Input", 0f, 0f);
		input.AddComponent<MouseGestures>();
		input.AddComponent<InputHandler>();
		Input.SetMousePosition(new Vector3(100f, 100f, 0f));

		string log = TestSupport.Capture(() =>
		{
			// Down and up in place gives one tap.
			Mouse(true);
			Mouse(false);
			// Moving 200 px right within one held frame, then releasing, gives a swipe at angle 0
			// with distance 200.
			Mouse(true);
			Input.SetMousePosition(new Vector3(300f, 100f, 0f));
			Engine.Step();
			Mouse(false);
			// Holding still for 20 frames gives one stationary line per frame.
			Mouse(true);
			Engine.RunFrames(20);
			Mouse(false);
		});
		// Unsubscribes from the static gesture events (OnDisable) so later tests don't hear them.
		UnityEngine.Object.Destroy(input);
		// The destroy takes effect only once a frame has run.
		Engine.Step();

		Assert.Single(Lines(log, "Tap event captured"));
		Assert.Single(Lines(log, "Swipe event captured. Angel = 0 , distance = 200 , velocity = "));
		Assert.Equal(20, Lines(log, "Stationary event captured since ").Count);
	}

	[Fact]
	public void TheLittleTestComponentsDoWhatTheirLinesSay()
	{
		MainCamera(new Vector3(0f, 0f, -10f));
		GameObject uiRoot = Obj("UI Root", 0f, 0f);
		// A UI half the screen's pixel height.
		uiRoot.AddComponent<UIRoot>().manualHeight = 360;
		GameObject item = Obj("itemitemitem", 0f, 0f);
		item.transform.parent = uiRoot.transform;
		WorldToViewportTest viewport = Obj("Tracked", 0f, 0f).AddComponent<WorldToViewportTest>();

		GameObject sprite = Obj("Sprite", 0f, 0f);
		// With pivot zero, 100 px at 100 pixels per unit is a 1 x 1 sprite centred at (0.5, 0.5,
		// 0), which is the bounds line checked below.
		sprite.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), Vector2.zero);
		sprite.AddComponent<test>();

		// The level number is shared state, so it is saved here and restored at the end of the
		// test.
		int levelNumber = LevelManager.Instance.CurrentLevel.LevelNumber;
		LevelManager.Instance.CurrentLevel.LevelNumber = 7;
		GameObject entry = Obj("Entry", 0f, 0f);
		// The entry stays inactive until inside the capture, so its start-up runs on the
		// placeholder text and its output is logged.
		entry.SetActive(false);
		TestSuiteSceneEntry sceneEntry = entry.AddComponent<TestSuiteSceneEntry>();
		sceneEntry.text = "Level #LEVEL_NUMBER#";

		string log = TestSupport.Capture(() =>
		{
			entry.SetActive(true);
			Obj("Setup", 0f, 0f).AddComponent<TestSuiteSetup>();
			Engine.Step();
		});
		LevelManager.Instance.CurrentLevel.LevelNumber = levelNumber;

		// The UI point follows the object's screen point, from the middle of a 640 x 360 UI.
		Assert.Equal(640f, viewport.width);
		Assert.Equal(360f, viewport.height);
		Assert.Equal(0f, item.transform.localPosition.x, 3);
		Assert.Equal(0f, item.transform.localPosition.y, 3);
		Assert.Contains("Center: (0.5, 0.5, 0.0), Extents: (0.5, 0.5, 0.0)", log);
		// The placeholder is replaced by the level number set above.
		Assert.Equal("Level 7", sceneEntry.text);
		Assert.Contains("ERROR: Please set your TestFlight SDK token in the editor.", log);
	}

	[Fact]
	public void PathItemBuildsATaperedOutlineWithEndCaps()
	{
		PathItem path = new PathItem(new Vector2(0f, 0f), 1f, 3);

		path.SetPoints(new List<Vector2> { new Vector2(9f, 9f), new Vector2(1f, 0f), new Vector2(2f, 0f) });

		List<Vector2> outline = path.GetPathPoints();
		// side = 2 * (1 - 1/3) / 2 = 2/3 ≈ 0.667. The first listed point, (9, 9), appears nowhere
		// in the expected outline.
		float side = 2f * (1f - 1f / 3f) / 2f;
		Vector2[] expected = { new Vector2(-1f, 0f), new Vector2(1f, -side), new Vector2(3f, 0f), new Vector2(1f, side) };
		Assert.Equal(expected.Length, outline.Count);
		for (int i = 0; i < expected.Length; i++)
		{
			Assert.True(Vector2.Distance(expected[i], outline[i]) < 0.001f, "vertex " + i + " is " + outline[i]);
		}
	}

	static GameObject Obj(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		// z is always 0 here.
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	static Camera MainCamera(Vector3 position)
	{
		GameObject go = Obj("Main Camera", position.x, position.y);
		// Obj drops z, so the full position is set again to keep it, for example -10.
		go.transform.position = position;
		// Camera.main returns only a camera whose object carries this tag.
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	static List<GameObject> Named(string name)
	{
		// Only scene objects are searched, so the prefabs themselves are not counted, only their
		// "(Clone)" copies.
		return Engine.SceneObjects().Where(g => g.name == name).ToList();
	}

	static void Press(string label)
	{
		// The press is taken in that frame's OnGUI pass; if no control has that label, GUI.EndPass
		// forgets it and nothing happens.
		GUI.Press(label);
		Engine.Step();
	}

	static void TapKey(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Engine.Step();
	}

	static void Mouse(bool down)
	{
		Input.SetMouseButton(0, down);
		Engine.Step();
	}

	static void SetStatic(Type type, string field, object value)
	{
		// GetField returns null for a name that does not exist, so a wrong field name fails here
		// with NullReferenceException.
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}


	static List<string> Lines(string log, string start)
	{
		// The trailing \r is trimmed so that lines ending in \r\n still match the prefix.
		return log.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(start)).ToList();
	}
}
