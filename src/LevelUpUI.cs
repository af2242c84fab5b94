/*
 * Shows the end-of-level result: a status title picked by the player's rank, and the medal for
 * first, second or third place.
 */
using UnityEngine;

public class LevelUpUI : MonoBehaviour 
{
	public UILabel		statusLbl;
	public string[]		statusTitles;
	private int			titleIndex = 0;

	public GameObject 	fMedal;
	public GameObject	sMedal;
	public GameObject 	tMedal;

	void Awake()
	{
		fMedal = GameObject.Find("1stPlace");
		sMedal = GameObject.Find ("2ndPlace");
		tMedal = GameObject.Find ("3rdPlace");
	}

	public void StartHudTick()
	{
		// Rank is 1-based, so rank 2 reads statusTitles[1]; the array needs an entry for every
		// rank that can occur.
		titleIndex = LevelManager.Instance.CurrentLevel.PlayerRank - 1;
		if (statusLbl != null)
		{
			statusLbl.text = statusTitles[titleIndex];
		}
		// All medals are hidden first so that at most one shows; ranks above 3 show none.
		NGUITools.SetActive(fMedal, false);
		NGUITools.SetActive(sMedal, false);
		NGUITools.SetActive(tMedal, false);

		ShowRankMedal();
	}

	void ShowRankMedal()
	{
		switch(LevelManager.Instance.CurrentLevel.PlayerRank)
		{
		case 3:
			NGUITools.SetActive(tMedal, true);
			break;
		case 2:
			NGUITools.SetActive(sMedal, true);
			break;
		case 1:
			NGUITools.SetActive(fMedal, true);
			break;
		default:
			break;
		}
	}
}
