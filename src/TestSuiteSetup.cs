/*
 * On Awake, copies the Android token from the inspector and logs an error when it is null or
 * empty.
 */
using UnityEngine;

public class TestSuiteSetup : MonoBehaviour 
{	
	public string iOSToken;
	public string androidToken;
	private string token;

	void Awake()
	{
		token = androidToken;
	
		if (string.IsNullOrEmpty(this.token))
		{
			Debug.LogError("Please set your TestFlight SDK token in the editor.");
			return;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
