/*
 * Sets the label on the same object to the inspector-set text that matches the given losing
 * reason.
 */
using UnityEngine;

/// <summary>
/// GetComponent in ShowAppropriateMessage depends on this attribute to find a label.
/// </summary>
[RequireComponent(typeof(UILabel))]

public class ShowLosingReasonController : MonoBehaviour 
{
	public string energyDrainedTitle;
	public string caughtByTentacleTitle;
	public string slowPlayerTitle;

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ShowAppropriateMessage(Level.LosingReasonEnum reason)
	{
		UILabel label = GetComponent<UILabel>();
		// Any reason without a case leaves the label's current text unchanged.
		switch(reason)
		{
		case Level.LosingReasonEnum.Energy_Drain:
			label.text = this.energyDrainedTitle;
			break;

		case Level.LosingReasonEnum.Tentacle:
			label.text = this.caughtByTentacleTitle;
			break;
		
		case Level.LosingReasonEnum.Slow:
			label.text = this.slowPlayerTitle;
			break;
		}
	}
}
