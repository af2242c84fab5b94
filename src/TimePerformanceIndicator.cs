/*
 * Records the finishing time: a TIME_TAKEN_PLAYER_TO_FINISH message replaces the compared value
 * with its payload cast to float, so the latest message wins.
 */
using UnityEngine;

public class TimePerformanceIndicator : AbstractPerformanceIndicator {
	
	public TimePerformanceIndicator (){
	}
		
	public override float GetValueToCompareWith(){
		return valueToCompareWith;
	}
	
	public override void ConsumeMessage(IndicatorMessage message){
		if(message.Key == GameConstants.TIME_TAKEN_PLAYER_TO_FINISH){
			valueToCompareWith = (float)message.Value;	
		}
	}
}
