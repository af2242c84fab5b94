/*
 * Armor pickup: on contact it plays the shield sound, sets tracker.ArmorOn and fires the
 * animator's "armor" trigger; when the timed effect ends it fires "de-armor" and clears ArmorOn.
 */
using UnityEngine;

public class ArmorPowerUp : VirusBase {


	public override int Priority(){
		 return 1000;
	}
	
	public override void OnEffectStart(Transform affectedByTransform)
	{
		base.OnEffectStart(affectedTransform);

		spermScript = affectedByTransform.GetComponent<Sperm>();
		
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.SPERM_SHIELD_POWERUP);
		
		tracker.ArmorOn = true;
		
		if(spermAnimator!=null)
			spermAnimator.SetTrigger("armor");
		
	}
	
	public override void EffectTimeFinished()
	{	
		// Without a touched transform, nothing is undone.
		if(affectedTransform == null)
		{
			return;
		}		
		OnEffectEnd(affectedTransform);

		if(spermAnimator!=null)
			spermAnimator.SetTrigger("de-armor");
		
		tracker.ArmorOn = false;
	}
}
