/*
 * When the button named "PredefinedSettings1" or "PredefinedSettings2" is clicked, applies preset
 * 1 or 2. That call raises the settings-changed event, so subscribed sliders refresh. Other names
 * do nothing.
 */
using UnityEngine;

[RequireComponent (typeof (UIButton))]
public class PredefinedSettings : MonoBehaviour 
{
	Transform m_CashedTransform;
	string transformName;
	// Use this for initialization
	void Start () 
	{
		m_CashedTransform = transform;
		transformName = m_CashedTransform.name;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnClick()
	{
		if(name == "PredefinedSettings1")
		{
			SettingsAppliedValues.ApplyPredefinedSettings(1);
		}
		else if(name == "PredefinedSettings2")
		{
			SettingsAppliedValues.ApplyPredefinedSettings(2);
		}
	}
	
}
