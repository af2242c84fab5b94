/*
 * Virus that weighs down whatever it hits. For the player it saves the current x drag state,
 * raises gravity and drag through PlayerManager and drains level energy. For any other body it
 * saves that Rigidbody2D's drag and gravity and overrides them directly. EffectTimeFinished
 * restores the saved values according to the target's tag. The 'herbes' animator integer is 1
 * during the effect and 0 after. An EntityStraitLineStreering component is added when the virus
 * appears and removed on contact.
 */
using UnityEngine;

public class GreenVirus : VirusBase
{

    private float orgXDragValue;
    private float orgGravity;
    private bool orgIsXDragValueApplied;

	/// <summary>
	/// Energy taken from the current level on a player hit; getEnegryEffectAmount reports a
	/// separate fixed 30.
	/// </summary>
	public float EnegryEffectDrainAmount = 60f;

    public override int Priority() 
    {
        return 10;
    }

    public override void OnEffectStart(Transform affectedByTransform)
    {
        base.OnEffectStart(affectedTransform);

        spermScript = affectedByTransform.GetComponent<Sperm>();
        StopObjectMovement();
        ResetRotations();
        DisablePhysics();

        // Removes the steering added by VirusAppeared, so the virus no longer steers once it has
        // hit.
        EntityStraitLineStreering entityStraitLineStreering = gameObject.GetComponent<EntityStraitLineStreering>();
        if (entityStraitLineStreering != null)
        {
            Destroy(entityStraitLineStreering);
        }



        AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.GREEN_VIRUS_EXPLODE);

        if (spermScript != null)
        {

            // Saved here so EffectTimeFinished can pass them back to RestorOrgSpermXDragValue.
            orgXDragValue = PlayerManager.Instance.getPlayerXDragValue();
            orgIsXDragValueApplied = PlayerManager.Instance.IsXDragApplied();

            PlayerManager.Instance.ChangePlayerGravityScale(10);
            Transform player = PlayerManager.Instance.GetPlayer();
            Sperm playerSperm = player.GetComponent<Sperm>();
            PlayerManager.Instance.DragXVelocity();
            PlayerManager.Instance.ChangeXDragVelocity(20f);

            if (spermAnimator != null)
                spermAnimator.SetInteger("herbes", 1);


            LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(
                            Level.LosingReasonEnum.Virus_Hit,
                            EnegryEffectDrainAmount

                            );

        }
        else
        {

            // Non-player targets keep their originals in the same fields, which the NPC branch of
            // EffectTimeFinished writes back.
            orgXDragValue = affectedTransform.rigidbody2D.drag;
            orgGravity = affectedTransform.rigidbody2D.gravityScale;
            affectedTransform.rigidbody2D.gravityScale = 30;
            affectedTransform.rigidbody2D.drag = 10;
            if (spermAnimator != null)
                spermAnimator.SetInteger("herbes", 1);

        }


    }
    public override void VirusAppeared()
    {
        AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.GREEN_VIRUS_SEEN);
        EntityStraitLineStreering esl = this.gameObject.AddComponent<EntityStraitLineStreering>();
        esl.accel = 200;
        esl.turnSpeed = 50;
    }

	public override void VirusDisappeared()
	{

		if (PlayerManager.Instance.GetPlayer() != null &&
		     !affectorActive) {
			if (m_CashedTransform.position.x < (PlayerManager.Instance.GetPlayer().position.x - 20f))
				Destroy (gameObject);
		}
		
	}

    public override void EffectTimeFinished()
    {
        if (affectedTransform == null)
        {
            return;
        }

        if (affectedTransform.CompareTag(GameConstants.PLAYER_OBJ_TAG))
        {
            OnEffectEnd(affectedTransform);

            if (spermAnimator != null)
                spermAnimator.SetInteger("herbes", 0);

            // Gravity is restored first and then set to 0 through ChangePlayerGravityScale, in
            // that order.
            PlayerManager.Instance.RestorOrgSpermGravityScale();
            PlayerManager.Instance.RestorOrgSpermXDragValue(orgXDragValue, orgIsXDragValueApplied);
            PlayerManager.Instance.ChangePlayerGravityScale(0);

        }
        else if (affectedTransform.CompareTag(GameConstants.NPC_OBJ_TAG))
        {
            if (spermAnimator != null)
                spermAnimator.SetInteger("herbes", 0);

            affectedTransform.rigidbody2D.drag = orgXDragValue;
            affectedTransform.rigidbody2D.gravityScale = orgGravity;

        }
    }





    public override float getEnegryEffectAmount()
    {
        return 30;
    }




}
