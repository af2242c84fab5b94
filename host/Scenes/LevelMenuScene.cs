/*
 * LevelMenuScene: scene 1, the level menu, built in code: the camera, AudioManager, the UI root with
 * UIActionsManager, the level grid (LevelSelectionScript for package 1 on a UIGrid, spawning the
 * level button prefab), the loading widget with its "InternalSlider", the home button
 * (LoadSceneScript to scene 0) and the Android back key helper.
 */
using UnityEngine;

public static class LevelMenuScene
{
	public static void Build()
	{
		GameObject cam = SceneKit.Obj("Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0f, 0f, -10f);
		cam.AddComponent<Camera>();
		SceneKit.Obj("AudioManager").AddComponent<AudioManager>();
		SceneKit.Obj("AndroidBackAction").AddComponent<AndroidBackActionHelper>();

		Transform ui = SceneKit.UiRoot().transform;
		SceneKit.Obj("UIActionsManager", ui).AddComponent<UIActionsManager>();

		// The loading widget, shown while a level loads; LevelSelectBtn finds its slider by name.
		GameObject loading = SceneKit.Obj("Loading", ui, null, 5);
		UISprite loadingSprite = loading.AddComponent<UISprite>();
		loadingSprite.spriteName = "Loading";
		GameObject slider = SceneKit.Obj("InternalSlider", loading.transform, null, 5);
		slider.AddComponent<UISprite>().spriteName = "InternalSlider";
		slider.AddComponent<UISlider>().value = 0f;

		GameObject grid = SceneKit.Obj("LevelGrid", ui, null, 5);
		UIGrid uiGrid = grid.AddComponent<UIGrid>();
		uiGrid.cellWidth = 160f;
		uiGrid.cellHeight = 160f;
		uiGrid.maxPerLine = 5;
		LevelSelectionScript levels = grid.AddComponent<LevelSelectionScript>();
		levels.package = 1;
		levels.buttonPrefab = MenuPrefabs.LevelButton;
		levels.loading = loadingSprite;

		GameObject home = SceneKit.Button("HomeBtn", ui);
		home.AddComponent<LoadSceneScript>().sceneIndex = 0;
	}
}
