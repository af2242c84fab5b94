/*
 * Binds one slider to one movement setting, chosen by this object's name, and mirrors the value
 * into labels found by name in the scene. Awake caches the labels and the slider, hooks
 * onValueChanged to slider changes and loads the current setting into the slider. It also
 * subscribes to the settings-changed event so presets refresh the slider, and OnDestroy removes
 * that subscription. Settings use a 0 to 100 scale while the slider runs from 0 to 1, so values
 * are divided by 100 on the way in and multiplied by 100 on the way out.
 */
using UnityEngine;

[RequireComponent (typeof (UISlider))]
public class PinchSettinngsSliders : MonoBehaviour 
{
	Transform xValueLabel;
	UILabel xValueLabelComponent;
	Transform yValueLabel;
	UILabel yValueLabelComponent;
	Transform yDragLabel;
	UILabel yDragLabelComponent;
	Transform yGravityLabel;
	UILabel yGravityLabelComponent;
	Transform MaxXValueLabel;
	UILabel MaxXValueLabelComponent;
	Transform MaxYValueLabel;
	UILabel MaxYValueLabelComponent;
	
	
	UISlider u_CashedSliderScript;
	
	void Awake()
	{
		// Every named label must exist and be active at Awake; GameObject.Find returns null
		// otherwise, and reading .transform from null throws.
		xValueLabel =GameObject.Find("XForceValue").transform;
		xValueLabelComponent = xValueLabel.GetComponent<UILabel>();
		yValueLabel =GameObject.Find("YForceValue").transform;
		yValueLabelComponent = yValueLabel.GetComponent<UILabel>();
		yDragLabel =GameObject.Find("DeagValue").transform;
		yDragLabelComponent = yDragLabel.GetComponent<UILabel>();
		yGravityLabel =GameObject.Find("GravityValue").transform;
		yGravityLabelComponent = yGravityLabel.GetComponent<UILabel>();
		MaxXValueLabel =GameObject.Find("MaxXValue").transform;
		MaxXValueLabelComponent = MaxXValueLabel.GetComponent<UILabel>();
		MaxYValueLabel =GameObject.Find("MaxYValue").transform;
		MaxYValueLabelComponent = MaxYValueLabel.GetComponent<UILabel>();
		
		
		u_CashedSliderScript = gameObject.GetComponent<UISlider>();
		
		EventDelegate.Add(u_CashedSliderScript.onChange, onValueChanged);
		
		applyFirstValues();
		SettingsAppliedValues.OnSettingsChangedDelegate+= applyFirstValues;
	}
	
	/// <summary>
	/// Example: a stored X force of 30 sets the slider to 0.3. Object names other than the six
	/// listed leave the slider unchanged.
	/// </summary>
	void applyFirstValues()
	{
		string objectName = gameObject.name;
		
		if(name == "XForceSlider")
		{
			u_CashedSliderScript.value = SettingsAppliedValues.getXForceValue()/100;
		}
		else if(name == "YForceSlider")
		{
			u_CashedSliderScript.value = SettingsAppliedValues.getYForceValue()/100;
		}
		else if(name == "GravitySlider")
		{
			u_CashedSliderScript.value = SettingsAppliedValues.GetGravityValue()/100;
		}
		else if(name == "DragSlider")
		{
			u_CashedSliderScript.value = SettingsAppliedValues.GetDragValue()/100;
		}
		else if(name == "MaxXSlider")
		{
			u_CashedSliderScript.value = SettingsAppliedValues.getMaxXVelocity()/100;
		}
		else if(name == "MaxYSlider")
		{
			u_CashedSliderScript.value = SettingsAppliedValues.getMaxYVelocity()/100;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// X force, Y force and gravity store the rounded value. Drag and both max velocities store the
	/// raw value*100 while the label shows it rounded. Example: a slider at 0.237 stores 23.7 for
	/// drag and shows 24.
	/// </summary>
	public void onValueChanged()
	{
		float value = 0;
		// Without a cached slider, value stays 0, so the matched setting is written as 0 and the
		// getters fall back to their defaults.
		if(u_CashedSliderScript != null)
		{
			value = u_CashedSliderScript.value;
		}
		
		string objectName = gameObject.name;
		
		if(name == "XForceSlider")
		{
			xValueLabelComponent.text = Mathf.Round(value*100)+"";
			SettingsAppliedValues.xForceValue = Mathf.Round(value*100);
		}
		else if(name == "YForceSlider")
		{
			yValueLabelComponent.text = Mathf.Round(value*100)+"";
			SettingsAppliedValues.yForceValue = Mathf.Round(value*100);
		}
		else if(name == "GravitySlider")
		{
			yGravityLabelComponent.text = Mathf.Round(value*100)+"";
			SettingsAppliedValues.gravityValue = Mathf.Round(value*100);
		}
		else if(name == "DragSlider")
		{
			yDragLabelComponent.text = Mathf.Round(value*100)+"";
			SettingsAppliedValues.dragValue = value*100;
		}
		else if(name == "MaxXSlider")
		{
			MaxXValueLabelComponent.text = Mathf.Round(value*100)+"";
			SettingsAppliedValues.maxXVelocity = value*100;
		}
		else if(name == "MaxYSlider")
		{
			MaxYValueLabelComponent.text = Mathf.Round(value*100)+"";
			SettingsAppliedValues.maxYVelocity = value*100;
		}
	}
	/// <summary>
	/// Unsubscribes so the static event no longer references this destroyed component.
	/// </summary>
	void OnDestroy()
	{
		SettingsAppliedValues.OnSettingsChangedDelegate-= applyFirstValues;
	}
}
