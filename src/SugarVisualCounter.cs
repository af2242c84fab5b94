/*
 * Counts a label's displayed number up from zero toward a target, one per step, so reaching the
 * target takes about countingTime seconds.
 */
using UnityEngine;

public class SugarVisualCounter : MonoBehaviour
{
	private UILabel counterLabel;
	/// <summary>
	/// Starting below any count keeps Update idle until setSugarCount runs.
	/// </summary>
	private int targetCount = -1;
	private int sugarCount = 0;
	private float timeSinceUpdate = 0f;
	private float incTime;
	
	public float countingTime = 3f;
	
	public AudioClip counterSound;

	// Use this for initialization
	void Awake ()
	{
		counterLabel = gameObject.GetComponent<UILabel>();
	}

	void Start ()
	{	
	}

	void Update ()
	{
		timeSinceUpdate += Time.deltaTime;
		
		if (targetCount > sugarCount && timeSinceUpdate > incTime) {
			sugarCount++;
			counterLabel.text = sugarCount.ToString();
			timeSinceUpdate = 0f;
		}
	}
	
	public void setSugarCount(int count)
	{
		// For example, 30 over 3 seconds gives one step every 0.1 seconds.
		incTime = countingTime / count;
		targetCount = count;
		print ("Inc time " + incTime);
	}
}
