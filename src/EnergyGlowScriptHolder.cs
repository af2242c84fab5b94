/*
 * Plays the low-energy alert sound when invoked.
 */
using UnityEngine;
public class EnergyGlowScriptHolder: MonoBehaviour
{
	public void PlayEnergyLowAlertSound()
	{
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.ENERGY_LOW);
	}
}
