/*
 * On Awake, replaces #LEVEL_NUMBER# in the inspector text with the current level's number.
 */
using UnityEngine;

public class TestSuiteSceneEntry : MonoBehaviour
{
	public string text;

	// Use this for initialization
	void Awake () {
		if(text.Contains("#LEVEL_NUMBER#"))
		{
			text = text.Replace("#LEVEL_NUMBER#", LevelManager.Instance.CurrentLevel.LevelNumber.ToString());
		}
	}
}
