/*
 * Each frame writes the countdown to the next life into the attached label. Once a life can be
 * claimed, it claims the life and hides the need-more-lives panel.
 */
using UnityEngine;
using System.Text;

public class NextSpermInScript : MonoBehaviour {

	UILabel label;

	StringBuilder stringBuilder = new StringBuilder();



	// Use this for initialization
	void Awake () {
		label = transform.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// Without a UILabel on this object, nothing updates, including the life claim.
		if(label == null)
		{
			return;
		}
		label.text = LivesController.Instance.GetTimeLeftToClaimNewLifeFormattedString();

		if(LivesController.Instance.CanClaimLife())
		{
			LivesController.Instance.ClaimLife();
			LevelManager.Instance.HideNeedMoreLivesPanel();
		}
	}
}
