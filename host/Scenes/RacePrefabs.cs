/*
 * RacePrefabs: the prefabs and resources a race scene loads by Resources path or holds in fields: the
 * player (Sperm/PrefabForScript/Mock1, for PlayerManager.ReCreatePlayer), the intro helper, the yummy
 * sugar label, the level-up stars, the rival racers, the acid drop and bubble, and the white flash
 * texture. BuildPlayer makes the same player for the scene.
 */
using UnityEngine;

public static class RacePrefabs
{
	/// <summary>Rival names (MenusManager picks the winner icon by the colour in the name), fastest first.</summary>
	public static readonly string[] Racers = { "GreenRacer", "BlueRacer", "OrangeRacer", "PurppleRacer", "PinkRacer" };

	/// <summary>
	/// Each rival's linear drag. On the floor a rival pushes with 30 towards waypoints above it, so its
	/// speed settles at 30 / drag (5.45 to 4.0), under MoveableEntity's cap of 5.6 at intelligence 1;
	/// the player holding the press swims at about 5, with turbo about 7.5.
	/// </summary>
	static readonly float[] RacerDrag = { 5.5f, 5.9f, 6.5f, 7f, 7.5f };

	public static void RegisterPrefabs()
	{
		BuildPlayer(Engine.NewPrefab("Sperm/PrefabForScript/Mock1", "Sperm"));

		// The intro helper carries its own UIActionsManager for its button, as a prefab must.
		GameObject intro = Engine.NewPrefab("Gui/GuiOutterPrefabs/Level1-2Intro", "Level1-2Intro");
		intro.layer = 5;
		intro.AddComponent<UIPanel>();
		UIActionsManager actions = intro.AddComponent<UIActionsManager>();
		SceneKit.Label("IntroLabel", intro.transform, "Hold anywhere to swim, hold the bottom-left corner for turbo. Eat sugar, avoid viruses!");
		SceneKit.Wire(SceneKit.Button("CloseHelperBtn", intro.transform, "Go!"), actions, "CloseLevelOneTwoHelper");

		GameObject yummy = Engine.NewPrefab("GUI/Sugars/YummySugarPrefab", "YummySugar");
		yummy.layer = 5;
		yummy.AddComponent<UIPanel>();
		yummy.AddComponent<YummySugarLabel>();
		SceneKit.Label("Yummy", yummy.transform, "Yummy!");

		GameObject star = Engine.NewPrefab("Gui/GuiOutterPrefabs/LevelUpStarsAnimation", "LevelUpStar");
		star.layer = 5;
		star.AddComponent<UISprite>().spriteName = "LevelUpStar";
		star.AddComponent<Animator>().AddEvent(0.5f, "StopAndRemove");
		star.AddComponent<StopAnimatorScript>();

		for (int i = 0; i < Racers.Length; i++)
		{
			GameObject racer = Engine.NewPrefab("Race/" + Racers[i], Racers[i]);
			racer.tag = "NPC";
			racer.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
			racer.AddComponent<Rigidbody2D>().drag = RacerDrag[i];
			racer.AddComponent<CircleCollider2D>().radius = 0.5f;
			racer.AddComponent<VirusTracker>();
			racer.AddComponent<MoveableEntity>();
		}

		GameObject drop = Engine.NewPrefab("Race/AcidDrop", "AcidDrop");
		drop.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		drop.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		drop.AddComponent<Rigidbody2D>();
		drop.AddComponent<CircleCollider2D>().radius = 0.5f;
		drop.AddComponent<AcidDrop>();

		GameObject bubble = Engine.NewPrefab("Race/AcidBubble", "AcidBubble");
		bubble.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		Animator pop = bubble.AddComponent<Animator>();
		pop.clipLength = 3f;
		pop.loop = true;
		pop.AddEvent(2f, "PlayPopSound");
		bubble.AddComponent<RandomizeAnimation>();

		Engine.RegisterResource("Level/WhiteFlash", new Texture2D(4, 4));
	}

	/// <summary>The player: Sperm with its body, collider, sprite, animator, virus tracker, camera
	/// limits updater and the children "trail" and "hint_sperm".</summary>
	public static void BuildPlayer(GameObject go)
	{
		go.tag = "Player";
		go.AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		body.drag = 2.6f;
		go.AddComponent<CircleCollider2D>().radius = 0.5f;
		go.AddComponent<Animator>();
		go.AddComponent<VirusTracker>();
		go.AddComponent<CameraLimitsUpdater>();
		go.AddComponent<Sperm>().unitsForSugar = 4f;
		SceneKit.Obj("trail", go.transform).AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
		SceneKit.Obj("hint_sperm", go.transform).AddComponent<SpriteRenderer>().sprite = SceneKit.BlankSprite();
	}
}
