/*
 * Sets the turbo option from the clicked button's object name: "Option0" selects 0 and "Option1"
 * selects 1. Any other name changes nothing.
 */
using UnityEngine;

[RequireComponent (typeof (UIButton))]
public class MovementOptionsSettings : MonoBehaviour 
{
	string transformName;
	// Use this for initialization
	void Start () 
	{
		transformName = transform.name;
		
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnClick()
	{
		if(name == "Option0")
		{
			SettingsAppliedValues.turboOption = 0;
		}
		else if(name == "Option1")
		{
			SettingsAppliedValues.turboOption = 1;
		}
	}
}
