/*
 * MenuPrefabs: the menu prefabs that src/ loads by Resources path (the feedback, about, no-lives and
 * sperm bank dialogs), the level button prefab that the level menu's grid refers to, and the web
 * player's sound clips (WebSoundLoader: every clip a blank placeholder named after its field). A prefab's
 * buttons can only point at scripts inside the prefab, so each dialog carries its own
 * UIActionsManager (its state is static and shared with the scene's).
 */
using System.Reflection;
using UnityEngine;

public static class MenuPrefabs
{
	public static GameObject LevelButton;

	public static void RegisterPrefabs()
	{
		UIActionsManager actions = Dialog("Gui/GuiOutterPrefabs/SendUsFeedbackDialog", "SendUsFeedbackDialog");
		Transform t = actions.transform;
		SceneKit.Label("FeedbackTitle", t, "Send us feedback");
		SceneKit.Label("FeedbackLabel", t, "");
		SceneKit.Wire(SceneKit.Button("SubmitBtn", t, "Submit"), actions, "SubmitFeedbackAction");
		SceneKit.Wire(SceneKit.Button("CloseFeedbackBtn", t), actions, "CloseFeedbackDialog");

		actions = Dialog("Gui/GuiOutterPrefabs/AboutUsDialog", "AboutUsDialog");
		SceneKit.Label("AboutText", actions.transform, "Spermania: The Race for Life");
		SceneKit.Wire(SceneKit.Button("CloseAboutBtn", actions.transform), actions, "CloseInfoPanel");

		actions = Dialog("Gui/GuiOutterPrefabs/NoLivesNotificationPrefab", "NoLivesNotificationPrefab");
		t = actions.transform;
		SceneKit.Label("NoLivesText", t, "No lives left. Next life in");
		SceneKit.Label("NextSpermIn", t, "").gameObject.AddComponent<NextSpermInScript>();
		SceneKit.Wire(SceneKit.Button("InviteFriendsBtn", t, "Invite friends"), actions, "FBInviteFriends");
		SceneKit.Wire(SceneKit.Button("SpermBankBtn", t, "Sperm bank"), actions, "ShowInternalSpermBankPanel");
		SceneKit.Wire(SceneKit.Button("CloseNoLivesBtn", t), actions, "HideNeedMoreSpermDialog");

		actions = Dialog("Gui/GuiOutterPrefabs/SpermBankPrefab", "SpermBankPrefab");
		SceneKit.Label("SpermBankText", actions.transform, "The sperm bank is empty");
		SceneKit.Wire(SceneKit.Button("CloseBankBtn", actions.transform), actions, "CloseInternalSpermBankPanel");

		// The level grid's button: UISprite, UIButton, LevelSelectBtn and its number label as the
		// first child. The sprite names are the states' names.
		LevelButton = Engine.NewPrefab(null, "LevelBtn");
		LevelButton.layer = 5;
		LevelButton.AddComponent<UISprite>().spriteName = "LevelBtn";
		LevelButton.AddComponent<UIButton>();
		LevelSelectBtn btn = LevelButton.AddComponent<LevelSelectBtn>();
		btn.locked = "Locked";
		btn.cSoon = "ComingSoon";
		btn.zeroStarNormal = "NoStars";
		btn.zeroStarPressed = "NoStarsPressed";
		btn.oneStarNormal = "OneStar";
		btn.oneStarPressed = "OneStarPressed";
		btn.twoStarNormal = "TwoStars";
		btn.twoStarPressed = "TwoStarsPressed";
		btn.threeStarNormal = "ThreeStars";
		btn.threeStarPressed = "ThreeStarsPressed";
		SceneKit.Label("Number", LevelButton.transform, "");

		WebSoundUrls clips = Engine.NewPrefab("WebSoundLoader", "WebSoundLoader").AddComponent<WebSoundUrls>();
		foreach (FieldInfo field in typeof(WebSoundUrls).GetFields())
		{
			field.SetValue(clips, SceneKit.Clip(field.Name));
		}
	}

	/// <summary>
	/// A dialog prefab at a Resources path: a UIPanel with its own UIActionsManager.
	/// </summary>
	static UIActionsManager Dialog(string path, string name)
	{
		GameObject go = Engine.NewPrefab(path, name);
		go.layer = 5;
		go.AddComponent<UIPanel>();
		return go.AddComponent<UIActionsManager>();
	}
}
