/*
 * Button that resumes the game and puts the player back at the current level's latest save point.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class LatestSavePointScript : MonoBehaviour {

	void Awake()
	{

	}

	void OnClick()
	{
		LevelManager.Instance.ResumeGame();
		// If there is no player, one is recreated and the save point is applied with a delay;
		// otherwise sperm physics is switched off around the move.
		if (PlayerManager.Instance.GetPlayer() == null)
		{
			PlayerManager.Instance.ReCreatePlayer();
			LevelManager.Instance.CurrentLevel.ApplyLatestSavePointDelayed();
		}
		else
		{
			PlayerManager.Instance.DeactivateSpermPhysics();
			LevelManager.Instance.CurrentLevel.ApplyLatestSavePoint();
			PlayerManager.Instance.ActivateSpermPhysics();
		}
	}
}
