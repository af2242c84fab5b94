/*
 * A simpler acid pond with no joints. Awake spawns surface bubbles and works out the surface
 * height, Update plays the idle acid sound while the pond is on screen, and 2D collisions hurt the
 * player or kill NPCs.
 */
using UnityEngine;
using System.Collections.Generic;

public class StickyPoolSimple : MonoBehaviour {

	private Transform affectedTransform;
	
	Vector3 initialTransformPosition = Vector3.zero;
	Quaternion initialTransformRotation = Quaternion.identity;
	Transform m_CashedTransform;
	
	bool itemTouched = false;
	
	Bounds poolBounds;
	public List<GameObject> explodingBubblesPrefabs = new List<GameObject> ();
	
	Vector3 poolSurfaceCoordinates = Vector3.zero;
	
	void Awake() {
		m_CashedTransform = transform;
		initialTransformPosition = m_CashedTransform.position;
		
		CreateAndConfigureExplodingBubbles ();
		CalculatePoolSurfaceCoordinates ();
		
		poolBounds = m_CashedTransform.renderer.bounds;
	}

	/// <summary>
	/// A latch, so the idle sound starts and stops only when visibility changes, not on every
	/// frame.
	/// </summary>
	bool poolSeen = false;

	void Update()
	{
		if (renderer != null && renderer.isVisible && !poolSeen) {
			poolSeen = true;
			AudioManager.PlaySoundEvent (GameConstants.GAME_SOUNDS.ACID_POND_IDLE);
		}  else if (renderer && !renderer.isVisible && poolSeen) {
			poolSeen = false;
			AudioManager.StopPlayingSound (GameConstants.GAME_SOUNDS.ACID_POND_IDLE);
		}
	}
	
	void CalculatePoolSurfaceCoordinates ()
	{
		SpriteRenderer poolCashedSpriteRenderer = m_CashedTransform.GetComponent<SpriteRenderer> ();
		float spriteHeight = poolCashedSpriteRenderer.sprite.bounds.size.y * m_CashedTransform.localScale.y;
		float spriteYPosition = m_CashedTransform.position.y;
		poolSurfaceCoordinates.x = 0f;
		poolSurfaceCoordinates.y = spriteYPosition + spriteHeight / 2f;
	}
	
	/// <summary>
	/// Uses the same placement as the sticky pond: a random scale from 0.5 to 1.5, a random x
	/// inside the pond's width, and the bubble sunk by its scale below the surface line.
	/// </summary>
	void CreateAndConfigureExplodingBubbles ()
	{
		SpriteRenderer poolCashedSpriteRenderer = m_CashedTransform.GetComponent<SpriteRenderer> ();
		float spriteWidth = poolCashedSpriteRenderer.sprite.bounds.size.x * m_CashedTransform.localScale.x;
		float spriteHeight = poolCashedSpriteRenderer.sprite.bounds.size.y * m_CashedTransform.localScale.y;
		float spriteYPosition = m_CashedTransform.position.y;
		
		for (int i = 0; i < explodingBubblesPrefabs.Count; i ++)
		{
			GameObject bubble = explodingBubblesPrefabs[i];
			bubble = Instantiate(bubble, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			
			float scale = Random.Range(0.5f, 1.5f);
			bubble.transform.localScale = new Vector3(scale, scale, 0f);
			
			float bubbleWidth = bubble.transform.renderer.bounds.size.x;
			float bubbleHeight = bubble.transform.renderer.bounds.size.y;
			
			float offset = 1f * scale;
			
			bubbleHeight -= offset;
			
			float bubbleXPosition = Random.Range(m_CashedTransform.position.x - spriteWidth / 2 + bubbleWidth / 2, m_CashedTransform.position.x + spriteWidth /2  - bubbleWidth / 2);
			bubble.transform.position = new Vector3(bubbleXPosition, spriteYPosition + spriteHeight / 2 + bubbleHeight / 2, 0);
			bubble.renderer.sortingLayerID = m_CashedTransform.renderer.sortingLayerID;
			bubble.transform.parent = m_CashedTransform;
		}
	}

	/// <summary>
	/// Energy taken from an unarmoured player on each hit; a value of 100 or more also makes the
	/// pond lethal to unarmoured NPCs.
	/// </summary>
	public  float hurtUnits = 10;


	void OnCollisionEnter2D(Collision2D other)
	{
		Transform other_tr = other.transform;
		VirusTracker collidingEntity = other_tr.GetComponent<VirusTracker> ();
		
		// Bodies without a VirusTracker are ignored entirely.
		if(collidingEntity  == null)
		{
			return;	
		}
		if(other_tr.CompareTag(GameConstants.PLAYER_OBJ_TAG))
		{
			// Armour skips the damage, sounds and effect, but the reflective push below still
			// applies.
			if(collidingEntity.ArmorOn == false)
			{
				itemTouched = true;

				LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy (Level.LosingReasonEnum.Acid_Pond_Hit, hurtUnits);

				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.ACID_POND_IMPACT);
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_INJURED);

				PlayerManager.Instance.ShowPlayerTouchedAcidEffect ();
			}
		
			PlayerManager.Instance.AddReflectiveForce(other);
		} else if (other_tr.CompareTag (GameConstants.NPC_OBJ_TAG) && hurtUnits >= 100 && !collidingEntity.ArmorOn) {
			// The collider is disabled first so the dying NPC cannot collide again.
			other.collider.enabled = false;
			other_tr.GetComponent<MoveableEntity>().doDie();
		}
	}
	
	
}
