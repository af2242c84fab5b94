using UnityEngine;

public class GoToLevelsScript : ClickableWithSoundButton 
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the click sound, then loads scene 1 asynchronously.
	/// </summary>
	void OnClick()
	{
		base.OnClick();
		Application.LoadLevelAsync(GameConstants.LEVEL_MENU);
	}
}
