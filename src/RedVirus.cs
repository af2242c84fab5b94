/*
 * Range virus that kills what it touches. A player hit saves the x drag state and calls
 * KillNotDestroy, while any other target is sent into MoveableEntity.doDie. When an enemy comes in
 * range it plays its 'seen' animation and sound and adds WonderMovement. StopCurrentAnimation
 * freezes its animator, and explodeVirus restores that speed before the explode animation and
 * sound.
 */
using UnityEngine;

public class RedVirus : EnemyRangeVirus
{

    public float shakeDecay;
    public float positionShakeIntensity;
    public float rotationShakeIntensity;
    private float orgXDragValue;
    private bool orgIsXDragValueApplied;
    private float animatorInitialSpeed;
    public override int Priority()
    {
        return 50;
    }

    public override void OnEffectStart(Transform affectedByTransform)
    {
        base.OnEffectStart(affectedTransform);

        StopObjectMovement();
        ResetRotations();
        DisablePhysics();

        spermScript = affectedByTransform.GetComponent<Sperm>();
        if (spermScript != null)
        {
            orgXDragValue = PlayerManager.Instance.getPlayerXDragValue();
            orgIsXDragValueApplied = PlayerManager.Instance.IsXDragApplied();
            PlayerManager.Instance.KillNotDestroy(Level.LosingReasonEnum.Virus_Hit);
        }
        else
        {
            affectedTransform.GetComponent<MoveableEntity>().doDie();
        }
    }
	protected override void explodeVirus()
	{
		
		if (animator!=null)
		{
			animator.speed = animatorInitialSpeed;
			animator.SetBool("expload",true);
		}


        AudioManager.StopPlayingSound(GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN);
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.RED_VIRUS_EXPLODE);
	}
	public override void UpdateBounds()
	{
		// Collision uses a fixed 2 by 2 box centred on the renderer bounds, whatever the sprite's
		// size.
		collisionBounds = new Bounds (this.m_CashedTransform.renderer.bounds.center, new Vector3 (2, 2, 0));
	}

    public override void SetEnemyTransform()
    {
        this.EnemyTransform = PlayerManager.Instance.GetPlayer();
    }

	public override void VirusAppeared()
	{
		
	}
	public override void EnemyInRange()
	{

         if (animator != null)
         {
             animator.SetBool("seen", true);
         }
		this.gameObject.AddComponent<WonderMovement>();
        AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN);
    }

	public override void VirusDisappeared()
	{

		// Removed once more than 20 units behind the player on x, stopping its 'seen' sound first.
		if (PlayerManager.Instance.GetPlayer() != null) {
		    if(m_CashedTransform.position.x < (PlayerManager.Instance.GetPlayer().position.x - 20f) ) {
                AudioManager.StopPlayingSound(GameConstants.GAME_SOUNDS.RED_VIRUS_SEEN);
		        Destroy (gameObject);
		    }
		}
		
	}
	
	public override void EffectTimeFinished()
	{
		// Only player hits are undone here; other targets were already sent to doDie.
		if (affectedTransform != null && affectedTransform.CompareTag(GameConstants.PLAYER_OBJ_TAG))
		{
		    positionShakeIntensity = 0;
            OnEffectEnd(affectedTransform);

            PlayerManager.Instance.RestorOrgSpermGravityScale();
            PlayerManager.Instance.RestorOrgSpermXDragValue(orgXDragValue, orgIsXDragValueApplied);
		}
	}

    public void StopCurrentAnimation()
    {
        if (animator != null)
        {
            // Saves the running speed so explodeVirus can resume the animator after this pause.
            animatorInitialSpeed = animator.speed;
            animator.speed = 0;
        }
    }


	void OnDrawGizmos() {
		// Editor-only wire sphere showing enemyRange around the virus.
		Gizmos.DrawWireSphere(transform.position,enemyRange);
	}


}
