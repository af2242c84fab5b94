/*
 * Counts sugar pickups: each SUGAR_MOLECULE_TAKEN message adds one to the value the base indicator
 * compares against.
 */
using UnityEngine;

public class SugarPerformanceIndicator : AbstractPerformanceIndicator {
	
	public SugarPerformanceIndicator (){
	}
	
	public override float GetValueToCompareWith(){
		return valueToCompareWith;
	}
	
	public override void ConsumeMessage(IndicatorMessage message){
		if(message.Key == GameConstants.SUGAR_MOLECULE_TAKEN){
			valueToCompareWith+=1;	
		}
	}
	
}
