/*
 * Gives a Sperm a steady rightward push while active, then eases that push down once the timed
 * phase is over. OnEffectStart caches the Sperm, lifts its velocity limits and records its x
 * velocity at pickup. FixedUpdate adds the force on each physics step. EffectTimeFinished turns on
 * damping, which shrinks the force toward the recorded velocity until it falls within the
 * threshold; the effect then deactivates and calls OnEffectEnd, whose coroutine restores the
 * limits 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class SpeedPowerUp : AffectorBase {

    public GameObject takePowerUpEffect;
    public AudioClip startClip;
    public AudioClip stopClip;
	
    public float destroyEffectTime = 0.1f;
    
    private GameObject effectCreated;

    /// <summary>
    /// Force added on each FixedUpdate. Damping overwrites its x component in place.
    /// </summary>
    Vector2 speedyForceVector = new Vector2(100,0);
    private Sperm spermScript;

    public float smoothTime = 0.4f;
    public float dampSpeedValue;
    public float endVelocityThreashold = 0.4f;
    private bool damping = false;
    private float initialStartVelocity;

    public override void OnEffectStart(Transform affectedByTransform)
    {
        base.OnEffectStart(affectedTransform);
        this.spermScript = affectedByTransform.GetComponent<Sperm>();
        if (this.spermScript != null)
        {
            this.spermScript.tempDisableVLimits = true;
            // The x velocity at pickup is the value the damped force approaches, and the base of
            // the end test.
            this.initialStartVelocity = this.spermScript.rigidbody2D.velocity.x;
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.SPEED_BOOST);

            if (this.takePowerUpEffect != null)
            {
                effectCreated = (GameObject)GameObject.Instantiate(this.takePowerUpEffect, this.transform.position, Quaternion.identity);
                Destroy(effectCreated, this.destroyEffectTime);
            } 
        }

       // The pickup is hidden whether or not the affected object had a Sperm.
       this.hide();
    }


    public override void OnEffectEnd(Transform affectedByTransform)
    {
        base.OnEffectEnd(affectedTransform);
        StartCoroutine(WaitTillEffectFaded());
        
    }

    IEnumerator WaitTillEffectFaded()
    {
        
        // The velocity limits come back only after this delay. The effect object is destroyed here
        // too, unless its timed Destroy has already removed it.
        yield return new WaitForSeconds(1.5f);
        if (this.spermScript != null)
        {
            this.spermScript.tempDisableVLimits = false;
            if (this.effectCreated != null)
            {
                Destroy(effectCreated);
            }
        }
    }
    public override void EffectTimeFinished()
    {
         this.damping = true;
    }

    void FixedUpdate()
    {
        if (this.affectedTransform != null && this.spermScript != null && this.affectorActive)
        {
			 
            this.spermScript.rigidbody2D.AddForce(this.speedyForceVector);
        }

        if (this.damping && this.affectorActive)
        {
            // Example: with the force at 100 and a start velocity of 5, SmoothDamp returns just
            // under 100. That is above 50, so it is divided by 1.06 (about 94). Repeated each
            // step, the force falls until it is 5.4 or less with the default threshold.
            float damp = Mathf.SmoothDamp(this.speedyForceVector.x, this.initialStartVelocity, ref this.dampSpeedValue, this.smoothTime);
            if (damp > this.speedyForceVector.x / 2)
            {
                damp = damp / 1.06f;
            }
            this.speedyForceVector = new Vector2(damp, this.speedyForceVector.y);
            if (damp <= this.initialStartVelocity + this.endVelocityThreashold)
            {
                // Clearing affectorActive first stops both the push and this damping branch on
                // later steps.
                this.affectorActive = false;
                this.OnEffectEnd(this.affectedTransform);
            }
        }
    }
}
