/*
 * Acid surface that hurts the player on contact, at most once every three seconds, and pushes the
 * player back on every contact. Enter and stay collisions share one check. Update runs the
 * cooldown that re-arms the wall.
 */
using UnityEngine;

public class AcidWallAffector:MonoBehaviour
{
	private const float timeToNotHurt = 3;
	private bool wallCanHurt = true;
	/// <summary>
	/// Cooldown state belongs to this wall instance, so separate walls hurt independently.
	/// </summary>
	private float currentTimeToNotHurtValue = timeToNotHurt;
	public float energyToTakeAmount = 10;

	void OnCollisionEnter2D(Collision2D collision)
	{
		DoHurtCheckFromCollision(collision);
	}

	void OnCollisionStay2D(Collision2D collision)
	{
		DoHurtCheckFromCollision(collision);
	}

	void DoHurtCheckFromCollision(Collision2D collision)
	{
		if(collision.gameObject.tag == GameConstants.PLAYER_OBJ_TAG)
		{
			VirusTracker vt = collision.transform.GetComponent<VirusTracker>();
			// Both enter and stay call this, so a player resting on the wall is hurt again as soon
			// as the cooldown ends.
			if(!vt.ArmorOn && wallCanHurt)
			{
				wallCanHurt = false;
				LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(Level.LosingReasonEnum.Acid_Hit, energyToTakeAmount);

				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_INJURED);
				PlayerManager.Instance.ShowPlayerTouchedAcidEffect();
			}

			// Applied on each contact, even with armor on or during cooldown.
			PlayerManager.Instance.AddReflectiveForce(collision);
		}
	}

	void Update()
	{
		if(wallCanHurt == false)
		{
			// At 60 frames per second, 3 seconds is about 180 frames before the wall can hurt
			// again.
			currentTimeToNotHurtValue = currentTimeToNotHurtValue - Time.deltaTime;
			if(currentTimeToNotHurtValue <= 0)
			{
				currentTimeToNotHurtValue = timeToNotHurt;
				wallCanHurt = true;
			}

		}
	
	}
}
