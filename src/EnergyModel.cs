/*
 * Serializable energy store kept between 0 and MAX_UNITS, starting full. Each change raises its
 * event with the requested amount before clamping, so listeners see the asked-for value, not the
 * applied one. Reaching zero raises OnEnrgyFinishedEvent, reports the loss reason to RaceManager
 * and plays the depleted sound.
 */
using System;
using UnityEngine;


[System.Serializable]
public class EnergyModel{
		
	public delegate void EnrgyChangedDelegate(float amount);
	public delegate void EnrgyFinishedDelegate();
	
	/// <summary>
	/// Event backing fields are kept out of serialization, so subscribers are not saved with the
	/// model.
	/// </summary>
	[field: NonSerialized]
	public event  EnrgyFinishedDelegate OnEnrgyFinishedEvent;
	[field: NonSerialized]
	public event  EnrgyChangedDelegate OnEnergyDecrement;
	[field: NonSerialized]
	public event  EnrgyChangedDelegate OnEnergyIncrement;
	
	public static float MAX_UNITS =100;
	private float units = MAX_UNITS;
	
	public bool hasEnergyUnits(float val)
	{
		return units >= val;
	}

	public float raiseUnitsBy(float val) 
	{
		if(OnEnergyIncrement!= null)
		{
			OnEnergyIncrement(val);
		}
		units = Mathf.Min(units + val, MAX_UNITS);
		return units;
	}
	
	public float reduceUnitsBy(Level.LosingReasonEnum reason,float val) 
	{
		if(OnEnergyDecrement!= null)
		{
			OnEnergyDecrement(val);
		}
		units = Mathf.Max(units - val, 0);
		// Any reduction while already at zero fires the finish path again.
		if(units == 0)
		{
			
			if(OnEnrgyFinishedEvent!= null)
			{
				OnEnrgyFinishedEvent();
			}
			RaceManager.Instance.PlayerLost(reason);
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.ENERGY_DEPLEATED);
		}
		return units;
	}

	public float GetEnergyValue()
	{
		return units;
	}
	
	public void SetUnitsValue(float value)
	{
		if(value >=0 && value <= MAX_UNITS)
		units = value;
	}
	
}
