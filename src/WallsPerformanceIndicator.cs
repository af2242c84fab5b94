/*
 * Counts wall hits: each PLAYER_HIT_WALL message adds one, so the compared value equals the number
 * of such messages received.
 */
using UnityEngine;

public class WallsPerformanceIndicator : AbstractPerformanceIndicator {
	
	public WallsPerformanceIndicator (){
	}
	
	public override float GetValueToCompareWith(){
		return valueToCompareWith;
	}
	
	
	public override void ConsumeMessage(IndicatorMessage message){
		if(message.Key == GameConstants.PLAYER_HIT_WALL){
			valueToCompareWith +=1;
		}
	}
}
