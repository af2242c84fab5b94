/*
 * Holds a set of performance indicators, passes each incoming message to all of them in turn, and
 * adds their score contributions into one number. An indicator only sees messages sent after it is
 * installed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerPerformanceIndicatorManager{
	
	private List<IGamePerformanceIndicator> gamePerformanceIndicators = new List<IGamePerformanceIndicator>();
	private int levelNumber;
	
	public PlayerPerformanceIndicatorManager (){
	}
	
	public int Level{
		set{
			levelNumber = value;
		}
		get{
			return levelNumber;
		}
	}
	
	/// <summary>
	/// Adding an instance that is already in the list does nothing, so its contribution is never
	/// counted twice.
	/// </summary>
	public void InstallIndicator(IGamePerformanceIndicator indicator){
		if(!gamePerformanceIndicators.Contains(indicator)){
			gamePerformanceIndicators.Add (indicator);
		}
	}
	
	public float CalculateScoreContributions(){
		float toReturnValue = 0;
		for(int i=0;i<gamePerformanceIndicators.Count;i++){
			toReturnValue += gamePerformanceIndicators[i].CalculateScoreContribution();
		}
		return toReturnValue;
	}
	
	public void ConsumeMessage(IndicatorMessage message){
		for(int i=0;i<gamePerformanceIndicators.Count;i++){
			gamePerformanceIndicators[i].ConsumeMessage(message);
		}
	}
	
}
