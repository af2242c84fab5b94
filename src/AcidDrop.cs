/*
 * Acid drop that, on touching the player without armor, drains energy, pushes the player down,
 * plays the injury sound and shows the acid effect. A drop that hits the player, an NPC or
 * anything else destroys itself.
 */
using UnityEngine;

public class AcidDrop:MonoBehaviour
{
	public float EnergyEffectAmount = 10;

	void Awake()
	{
	}

	void Start()
	{

	}
	
	void Update()
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.transform.CompareTag(GameConstants.PLAYER_OBJ_TAG) || coll.transform.CompareTag(GameConstants.NPC_OBJ_TAG))
		{
			// The collider is switched off first so the drop cannot register more contacts before
			// it is destroyed.
			transform.collider2D.enabled = false;
			HandleCollision(coll);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void HandleCollision(Collision2D coll)
	{
		if(coll.transform.CompareTag(GameConstants.PLAYER_OBJ_TAG))
		{

			VirusTracker vt = coll.transform.GetComponent<VirusTracker>();
			// Armor cancels every effect, but the drop is still destroyed.
			if(!vt.ArmorOn)
			{
				LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(Level.LosingReasonEnum.Acid_Drop_Hit, EnergyEffectAmount);


				PlayerManager.Instance.AddDownForce();
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_INJURED);
				PlayerManager.Instance.ShowPlayerTouchedAcidEffect();
			}

			Destroy(gameObject);

		}
		else if(coll.transform.CompareTag(GameConstants.NPC_OBJ_TAG))
		{
			Destroy(gameObject);
		}
	
	}
}
