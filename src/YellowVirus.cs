/*
 * Yellow virus that stays kinematic until its renderer is visible, then turns on physics and
 * starts its OneShootMovement. On a player hit it stops and hides its eye parts, sets "herbes" on
 * the target's animator, drains energy and saves the player's drag settings. On an NPC hit it
 * saves that body's drag and gravity and replaces them with 15 and 40. EffectTimeFinished undoes
 * whichever branch ran. Its seen sound starts on appearance and switches to the explosion sound on
 * collision. It destroys itself once off screen and more than 20 units left of the player.
 */
using UnityEngine;

public class YellowVirus : EnemyRangeVirus {

    
    float orgXDragValue = 0.0f;
    float orgGravity;
    private bool orgIsXDragValueApplied;
    private Transform eyeTransform;
    private Transform eyeBraTransform;
    private float initialGravityScale;
    private float initialAnimatorSpeed;


    public float EnegryEffectDrainAmount = 30.0f;

    /// <summary>
    /// Priority 10, against the base value of 0.
    /// </summary>
    public override int Priority()
    {
        return 10;
    }

    #region AffectorBaseImplementation

    public override void OnEffectStart(Transform affectedByTransform)
    {
        base.OnEffectStart(affectedTransform);
        this.spermScript = affectedByTransform.GetComponent<Sperm>();
        // The virus is frozen, straightened and made kinematic for the duration of the effect.
        this.StopObjectMovement();
        this.ResetRotations();
        this.DisablePhysics();

         if (spermScript != null)
        {// Play fall effect
             // The original drag and its applied flag are saved so EffectTimeFinished can restore
             // them through PlayerManager.
             orgXDragValue = PlayerManager.Instance.getPlayerXDragValue();
            this.orgIsXDragValueApplied = PlayerManager.Instance.IsXDragApplied();
            if (this.eyeTransform != null)
            {
                this.eyeTransform.gameObject.SetActive(false);
            }
            if (this.eyeBraTransform != null)
            {
                this.eyeBraTransform.gameObject.SetActive(false);
            }
            if (this.spermAnimator != null)
            {
                this.spermAnimator.SetInteger("herbes", 1);
            }
            // Energy falls by EnegryEffectDrainAmount (30 by default), not by the 60 that
            // getEnegryEffectAmount returns.
            LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(Level.LosingReasonEnum.Virus_Hit, this.EnegryEffectDrainAmount);
         }
        else
        {
            // The NPC's original values live in single fields, so one instance holds settings for
            // one target at a time.
            orgXDragValue = affectedTransform.rigidbody2D.drag;
            this.orgGravity = affectedTransform.rigidbody2D.gravityScale;
            affectedTransform.rigidbody2D.gravityScale = 40;

            affectedTransform.rigidbody2D.drag = 15;
            if (this.spermAnimator != null)
            {
                this.spermAnimator.SetInteger("herbes", 1);
            }
        }
    }
    
    protected override void explodeVirus()
    {
        base.explodeVirus();
        
        AudioManager.StopPlayingSound(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN);
        AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_EXPLODE);
        
    }
    #endregion
    public override void DoAwakeInitialization()
    {
        base.DoAwakeInitialization();
        // Kinematic from the start, so the virus does not move until EnemyInRange turns physics
        // on.
        this.rigidbody2D.isKinematic = true;
        this.eyeTransform = this.transform.FindChild("VirusEye");
        this.eyeBraTransform = this.transform.FindChild("VirusEyeBra");
    }
    public override void VirusAppeared()
    {
        AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN);
    }

    public override void VirusDisappeared()
    {
        if (PlayerManager.Instance.GetPlayer() != null)
        {
            // Example: with the player at x=100, the virus is destroyed once it is off screen at x
            // below 80. Because this runs every frame while it is off screen, a virus hidden ahead
            // of the player keeps being checked.
            if (this.m_CashedTransform.position.x < PlayerManager.Instance.GetPlayer().position.x - 20f)
            {
                AudioManager.StopPlayingSound(GameConstants.GAME_SOUNDS.YELLOW_VIRUS_SEEN);
                Destroy(this.gameObject);
            }
        }
    }
    public void StopCurrentAnimation()
    {
        if (this.animator != null)
        {
            this.initialAnimatorSpeed = this.animator.speed;
            this.animator.animation.Stop();
        }
    }
    #region ImplementEnemyRangeVirus
    public override void SetEnemyTransform()
    {
        EnemyTransform = PlayerManager.Instance.GetPlayer();
    }

    public override void EnemyInRange()
    {
        OneShootMovement movementClass = this.gameObject.GetComponent<OneShootMovement>();
        if (movementClass != null)
        {
            this.rigidbody2D.isKinematic = false;
            movementClass.Wander();
        }
    }

    #endregion

    public override void UpdateBounds()
    {
        collisionBounds = new Bounds(this.m_CashedTransform.renderer.bounds.center, new Vector3(2, 2, 0));
    }

    public override void EffectTimeFinished()
    {
        // Player branch: OnEffectEnd plays the cure sound, then PlayerManager restores the gravity
        // scale and the saved drag, and finally sets the player's gravity scale to 0.
        if (this.affectedTransform.CompareTag(GameConstants.PLAYER_OBJ_TAG))
        {
            this.OnEffectEnd(this.affectedTransform);
            if (this.spermAnimator != null)
            {
                this.spermAnimator.SetInteger("herbes", 0);
            }

            PlayerManager.Instance.RestorOrgSpermGravityScale();
            PlayerManager.Instance.RestorOrgSpermXDragValue(this.orgXDragValue, this.orgIsXDragValueApplied);
            PlayerManager.Instance.ChangePlayerGravityScale(0.0f);
        }
        else
        {
            if (this.spermAnimator != null)
            {
                this.spermAnimator.SetInteger("herbes", 0);
            }
            // Restores the NPC drag and gravity saved in OnEffectStart.
            affectedTransform.rigidbody2D.drag = orgXDragValue;
            affectedTransform.rigidbody2D.gravityScale = this.orgGravity;
        }
    }

    public override float getEnegryEffectAmount()
    {
        return 60;
    }

    public override void CheckEnemyRange()
    {
        // enemyLocked makes EnemyInRange run only once, on the first check that finds the renderer
        // visible.
        if (transform.renderer.isVisible && this.enemyLocked == false)
        {
            this.EnemyInRange();
            enemyLocked = true;
        }
    }
}
