/*
 * HomeScene: scene 0, the home screen, built in code the way the scene file holds it: the main
 * camera, GlobalTransform (analytics), AudioManager (FMOD), the UI root with UIActionsManager, the
 * options panel "MenuBG" (LandingPageMenu) and its buttons, the lives HUD, the play button, the
 * platform hints and the Android back key helper.
 */
using UnityEngine;

public static class HomeScene
{
	public static void Build()
	{
		GameObject cam = SceneKit.Obj("Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		SceneKit.Obj("GlobalTransform").AddComponent<GlobalTransform>();
		SceneKit.Obj("AudioManager").AddComponent<AudioManager>();
		SceneKit.Obj("AndroidBackAction").AddComponent<AndroidBackActionHelper>();

		Transform ui = SceneKit.UiRoot().transform;
		UIActionsManager actions = SceneKit.Obj("UIActionsManager", ui).AddComponent<UIActionsManager>();

		// The options panel: LandingPageMenu hides it in Start; it must be active until then so
		// UIActionsManager.Awake finds it and its Facebook buttons by name.
		GameObject menu = SceneKit.Panel("MenuBG", ui);
		menu.AddComponent<LandingPageMenu>();
		Transform m = menu.transform;
		GameObject sound = SceneKit.Button("SoundBtn", m);
		sound.AddComponent<SoundButtonScript>();
		SceneKit.Wire(sound, actions, "EnableDisableMusic");
		SceneKit.Wire(SceneKit.Button("SfxBtn", m), actions, "EnableDisableSound");
		SceneKit.Wire(SceneKit.Button("FacebookBtn", m), actions, "FBLogin");
		SceneKit.Wire(SceneKit.Button("InviteBtn", m), actions, "FBInviteFriends");
		SceneKit.Wire(SceneKit.Button("ShareBtn", m), actions, "FBShareAction");
		SceneKit.Wire(SceneKit.Button("LogoutBtn", m), actions, "FBLogout");
		SceneKit.Wire(SceneKit.Button("FeedbackBtn", m), actions, "SendUsFeedbackAction");
		SceneKit.Wire(SceneKit.Button("AboutBtn", m), actions, "ShowInfo");
		SceneKit.Wire(SceneKit.Button("ClearPrefsBtn", m), actions, "ClearPreferences");

		SceneKit.Wire(SceneKit.Button("OptionsBtn", ui), actions, "ShowHideConfigurationPanel");
		SceneKit.Button("PlayBtn", ui).AddComponent<GoToLevelsScript>();

		// The lives HUD: the timer and count labels ClaimLifeButtonScript finds by name; tapping it
		// opens the need-more-lives panel.
		GameObject lives = SceneKit.Button("LivesBtn", ui);
		lives.AddComponent<ClaimLifeButtonScript>();
		SceneKit.Wire(lives, actions, "ShowNeedMoreSpermDialog");
		SceneKit.Label("TimeLeftLabel", lives.transform);
		SceneKit.Label("NumberOfLifes", lives.transform);
		SceneKit.Label("SugarHUD", ui).gameObject.AddComponent<SugarHUD>();

		PlatformHintSelector hints = SceneKit.Obj("PlatformHints", ui, null, 5).AddComponent<PlatformHintSelector>();
		hints.MobileHint = SceneKit.Label("MobileHint", hints.transform, "Tap and hold to swim").gameObject;
		hints.PCWebHint = SceneKit.Label("PCWebHint", hints.transform, "Hold the mouse button or Space to swim").gameObject;
	}
}
