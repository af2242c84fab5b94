/*
 * Drives the lives HUD. Each frame it shows either "Full" or the time left until the next life,
 * and shows the life count prefixed with "x". It claims a life as soon as LivesController reports
 * that one can be claimed. Awake finds both labels by scene object name and loads the saved lives
 * state, so the first Update reads restored values.
 */
using UnityEngine;
using System.Text;

public class ClaimLifeButtonScript : MonoBehaviour 
{
	Transform TimeLeftLabelTransform;
	UILabel label;

	Transform LifesLabelTransform;
	UILabel numberOfLifesLabel;

	static string XCharacter = "x";
	static string FULL_STRING = "Full";

	StringBuilder stringBuilder = new StringBuilder();

	void Awake()
	{
		TimeLeftLabelTransform = GameObject.Find("TimeLeftLabel").transform;
		label = TimeLeftLabelTransform.GetComponent<UILabel>();

		LifesLabelTransform = GameObject.Find ("NumberOfLifes").transform;
		numberOfLifesLabel = LifesLabelTransform.GetComponent<UILabel>();

		LivesController.Instance.LoadFromPersistance();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (label == null)
		{
			return;
		}
		if (LivesController.Instance.LivesNumber >= LivesController.maxLives)
		{
			label.text = FULL_STRING;
		}
		else
		{
			label.text = LivesController.Instance.GetTimeLeftToClaimNewLifeFormattedString();
		}

		if (numberOfLifesLabel != null)
		{
			// The same builder is reused every frame, so it is emptied first; with 3 lives the
			// label becomes "x3" instead of piling onto last frame's text.
			this.stringBuilder.Length = 0;
			this.stringBuilder.Capacity = 0;
			this.stringBuilder.Append(XCharacter);
			this.stringBuilder.Append(LivesController.Instance.LivesNumber);
			numberOfLifesLabel.text = this.stringBuilder.ToString();
		}

		if (LivesController.Instance.CanClaimLife())
		{
			LivesController.Instance.ClaimLife();
		}
	}
}
