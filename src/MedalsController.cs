/*
 * Tracks the player's race rank. It subscribes to RaceManager rank changes in Start and
 * unsubscribes in OnDestroy. On each change it plays a better or worse sound and passes the rank,
 * clamped to 1..5, to the animator's "rank" parameter. RankChangedEvent reads that parameter back
 * to set the place label, play the matching medal sound and open a hint panel. Update holds the
 * hint for about two seconds and then fades it out.
 */
using UnityEngine;

public class MedalsController : MonoBehaviour {

	private Animator animator;
	private Transform medalsTransform;
	UILabel positionLabel;
	UIPanel containerPanel;
	private int previousRank = 1;
	
	private float currentAlphaValue;
	private bool alphaIsFalling = false;
	private float hintTimeAppeared = 0;
	private float HINT_MAX_TIME = 2;
	/// <summary>
	/// Each finished fade increments this count, and ShowEnergyHint stops opening the hint once it
	/// reaches 2.
	/// </summary>
	private int timeAppearedAtLevel = 0;
	private bool showingHint = false;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		RaceManager.Instance.OnSpermRankPositionChangedEvent += PlayerRankChanged;

		medalsTransform = this.transform.FindChild("MedalsHintPanel");
		containerPanel = medalsTransform.GetComponent<UIPanel>();
		containerPanel.alpha = currentAlphaValue;

		Transform labelTransform = medalsTransform.FindChild("MedalLabelHint");
		positionLabel = labelTransform.gameObject.GetComponent<UILabel>();
		positionLabel.text = "1st";
	}

	public void PlayerRankChanged(int newRank)
	{
		if (previousRank != newRank)
		{
			if (newRank > previousRank)
			{
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_WORSE);
			}
			else
			{
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_BETTER);
			}
			previousRank = newRank;
		}
		// Clamping comes after the sound check, so previousRank keeps the raw rank. For example,
		// rank 7 followed by 8 plays the worse sound while the animator stays at 5.
		if (newRank > 5)
		{
			newRank = 5;
		} 
		else if (newRank < 1)
		{
			newRank = 1;
		}
		animator.SetInteger("rank", newRank);
	}

	void OnDestroy()
	{
		RaceManager.Instance.OnSpermRankPositionChangedEvent -= PlayerRankChanged;
	}

	public void RankChangedEvent()
	{
		int newPos = animator.GetInteger("rank");
		
		ShowEnergyHint();

		switch (newPos)
		{
		case 1:
			positionLabel.text = "1st \n Place";
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_FIRST);
			break;
		case 2:
			positionLabel.text = "2nd \n Place";
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_SECOND);
			break;
		case 3:
			positionLabel.text = "3rd \n Place";
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_THIRD);
			break;
		case 4:
			positionLabel.text = "4th \n Place";
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_FORTH);
			break;
		case 5:
			positionLabel.text = "5th \n Place";
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_FIFTH);
			break;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (containerPanel == null)
		{
			return;
		}

		if (showingHint)
		{
			if (alphaIsFalling)
			{
				// Alpha drops by 4 per second, so a hint at alpha 1 fades in about a quarter
				// second. The hint ends once alpha falls below 0.
				if (currentAlphaValue >= 0)
				{
					currentAlphaValue -= 4 * Time.deltaTime;
				}
				else
				{
					alphaIsFalling = false;
					timeAppearedAtLevel++;
					showingHint = false;
				}
			}
			// After hintTimeAppeared passes HINT_MAX_TIME (2 seconds), the fade starts and keeps
			// running until alpha drops below 0.
			if (hintTimeAppeared <= HINT_MAX_TIME)
			{
				hintTimeAppeared += Time.deltaTime;
			}
			else
			{
				alphaIsFalling = true;
			}
		}
		// The alpha is written every frame, so alpha set anywhere else on the panel lasts only
		// until the next Update.
		containerPanel.alpha = currentAlphaValue;
	}

	public void ShowEnergyHint()
	{
		if (!GameConstants.CanDisplayHints())
		{
			return;
		}

		if (timeAppearedAtLevel < 2) 
		{
			if (containerPanel != null)
			{
				containerPanel.alpha = 1;
			}
			currentAlphaValue = 1;

			hintTimeAppeared = 0;
			alphaIsFalling = false;
			showingHint = true;
		}
	}
}
