/*
 * Base for virus pickups. It works through a VirusTracker on the affected object, adds configured
 * movement components, watches when the virus enters and leaves the camera view, and plays the
 * cure sound when the effect ends. On collision the virus always starts its explode animation, but
 * base collision handling runs only if the tracker accepts it. When the effect time passes, base
 * handling runs only if the tracker allows removal, yet the virus object is destroyed either way.
 * Subclasses override priority, energy amount, the visibility hooks and the bounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class VirusBase : AffectorBase
{


    #region override properties

    public bool afectsPlayerEnergy = false;

    #endregion

    /// <summary>
    /// The base amount is 0; YellowVirus returns 60.
    /// </summary>
    public virtual float getEnegryEffectAmount()
    {
        return 0.0f;
    }

    /// <summary>
    /// The base priority is 0; YellowVirus overrides it with 10.
    /// </summary>
    public virtual int Priority()
    {
        return 0;
    }

    [System.Serializable]
    public enum VirusEffectMovementTypes
    {
        UpHiccup = 1,
        DownHiccup = 2,
        LeftRightMovement = 3,
        RandomMovement = 4,
        DragXYVelocity = 5

    }

    /// <summary>
    /// Serializable so entries can be edited in the inspector; InstallMovementComponent copies each
    /// one onto a movement component.
    /// </summary>
    [System.Serializable]
    public class InternalMovementTypesData
    {
        public float EffectFrequency = 0.01f;
        public float EffectDecay = 0.002f;
        public float CurrentIntensity = 1.0f;
        public VirusEffectMovementTypes toInstallTypeClass;
        public AbstractVirusEffectMovement.MovementBounds movementBounds;

        public bool PhysicsBasedEffect = true;
    }

    /// <summary>
    /// Each entry adds one movement component when InstallMovementComponent runs.
    /// </summary>
    public List<InternalMovementTypesData> ToInstallMovementTypes = new List<InternalMovementTypesData>();

    protected Animator animator;

    protected Sperm spermScript;

    protected Animator spermAnimator;

    protected new Camera m_CashedCameraObject;
    private Vector3 soundPlayPosition;

    protected Bounds collisionBounds;

    protected VirusTracker tracker;

    private bool checkForClipIsPlaying = false;

    private bool visibleEnemy = false;

    public override void DoAwakeInitialization()
    {
        base.DoAwakeInitialization();
        this.visibleEnemy = false;
        // The subscribed handler has an empty body, so this subscription triggers no work here.
        this.OnAffectorStart += new AffectorBase.affectorStartDelegate(HandleVirusCollision);
        this.animator = this.gameObject.GetComponent<Animator>();
        this.m_CashedCameraObject = Camera.main;
        // The sound position is two orthographic sizes to the right of the camera. For example, a
        // camera at x=10 with size 5 gives x=20. ExtraUpdate recomputes it each call.
        this.soundPlayPosition = new Vector3(this.m_CashedCameraObject.transform.position.x + this.m_CashedCameraObject.orthographicSize * 2, this.m_CashedCameraObject.transform.position.y, this.m_CashedCameraObject.transform.position.z);
    }

    protected void InstallMovementComponent()
    {
        for (int i = 0; i < this.ToInstallMovementTypes.Count; ++i)
        {
            InternalMovementTypesData currentObj = this.ToInstallMovementTypes[i];
            AbstractVirusEffectMovement movmentClass = null;
            // Each of the five enum values maps to one component type. Every value needs a case,
            // because the settings below are applied to movmentClass without a null check.
            switch (currentObj.toInstallTypeClass)
            {
                case VirusEffectMovementTypes.RandomMovement:
                    movmentClass = this.gameObject.AddComponent<RandomeHiccupMovement>();
                    break;
                case VirusEffectMovementTypes.UpHiccup:
                    movmentClass = this.gameObject.AddComponent<UpHiccupMovement>();
                    break;
                case VirusEffectMovementTypes.LeftRightMovement:
                    movmentClass = this.gameObject.AddComponent<LeftRightHiccupMovement>();
                    break;
                case VirusEffectMovementTypes.DownHiccup:
                    movmentClass = this.gameObject.AddComponent<DownHiccupMovement>();
                    break;
                case VirusEffectMovementTypes.DragXYVelocity:
                    movmentClass = this.gameObject.AddComponent<DragXYMovement>();
                    break;
            }

            movmentClass.EffectFrequency = currentObj.EffectFrequency;
            movmentClass.CurrentIntensity = currentObj.CurrentIntensity;
            movmentClass.EffectDecay = currentObj.EffectDecay;
            movmentClass.movementBounds = currentObj.movementBounds;
            // The settings are copied before StartEffect, so the effect starts with the configured
            // values.
            movmentClass.StartEffect();
        }
    }

    public void ExplosionFinished()
    {
        // A speed of 0 holds the animator on its current frame.
        this.animator.speed = 0;
    }

    protected  override void handleCollision()
    {
        // The tracker is read from the affected object. The explosion plays even when the tracker
        // refuses this virus.
        this.tracker = this.affectedTransform.GetComponent<VirusTracker>();
        this.explodeVirus();
        if(this.tracker.canApplyVirus(this))
        {
            base.handleCollision();
        }
    }

    protected  virtual void explodeVirus()
    {
        if (this.animator != null)
        {
            this.animator.SetBool("explode", true);
        }
    }

    protected override  void handleEffectTimePassed()
    {
        // The virus object is destroyed whether or not the tracker allows removal.
        if(this.tracker.canRemoveVirus(this))
        {
            base.handleEffectTimePassed();
        }
        Destroy(this.gameObject);
    }

    public override void OnEffectStart(Transform affectedByTransform)
    {
        // Caches the Sperm and the affected object's Animator. Subclasses such as YellowVirus use
        // them to drive the "herbes" animation.
        base.OnEffectStart(this.affectedTransform);
        spermScript = affectedByTransform.GetComponent<Sperm>();
        this.spermAnimator = this.affectedTransform.GetComponent<Animator>();
        if (spermScript != null)
        {
            this.checkForClipIsPlaying = true;
        }
    }

    #region HandlingEvents

    void HandleVirusCollision(Transform transform)
    {
    }


#endregion

    public override void ExtraUpdate()
    {
        this.soundPlayPosition.x = this.m_CashedCameraObject.transform.position.x + this.m_CashedCameraObject.orthographicSize * 2;
        this.soundPlayPosition.y = this.m_CashedCameraObject.transform.position.y;
        this.soundPlayPosition.z = this.m_CashedCameraObject.transform.position.z;

        if (this.checkForClipIsPlaying)
        {
            this.checkForClipIsPlaying = false;
        }

        // On the first frame the renderer is visible, VirusAppeared runs once.
        if (!this.visibleEnemy && this.transform.renderer.isVisible)
        {
            this.visibleEnemy = true;
            this.VirusAppeared();
        }

        // visibleEnemy is not cleared here, so once the virus has been seen, VirusDisappeared is
        // called on every ExtraUpdate while it stays off screen. YellowVirus depends on this to
        // keep checking its distance behind the player.
        if (this.visibleEnemy == true && !this.m_CashedTransform.renderer.isVisible)
        {
            this.VirusDisappeared();
        }
    }

    public virtual void UpdateBounds()
    {
        // The bounds are centred on the renderer but have a fixed 1x1 size, not the renderer's
        // size; YellowVirus uses 2x2.
        collisionBounds = new Bounds(this.m_CashedTransform.renderer.bounds.center, new Vector3(1.0f, 1.0f, 0));
    }

    public virtual void VirusAppeared()
    {

    }

    public virtual void VirusDisappeared()
    {

    }

    public void Flip()
    {
        // Negating the x scale mirrors the sprite horizontally; a second call restores it.
        Vector3 theScale = this.transform.localScale;
        theScale.x *= -1;
        this.transform.localScale = theScale;
    }

    /// <summary>
    /// The base end handling is not called. The cure sound plays only if a Sperm was found at
    /// effect start.
    /// </summary>
    public override void OnEffectEnd(Transform affectedByTransform)
    {
        if (this.spermScript != null)
        {
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.CURED_FROM_VIRUS);
        }
    }

    
    public void StopObjectMovement()
    {
        if (this.m_CashedTransform.rigidbody2D != null)
        {
            this.m_CashedTransform.rigidbody2D.velocity = new Vector2(0, 0);
            this.m_CashedTransform.rigidbody2D.angularVelocity = 0;
        }
    }

    public void ResetRotations()
    {
        m_CashedTransform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void DisablePhysics()
    {
        if (this.m_CashedTransform.rigidbody2D != null)
        {
            this.m_CashedTransform.rigidbody2D.isKinematic = true;
        }
    }


    /// <summary>
    /// If the effect was already taken, disabling the object still passes this virus to the
    /// tracker's canRemoveVirus.
    /// </summary>
    void OnDisable()
    {
      
        if (this.affectorTaken)
        {
            this.tracker.canRemoveVirus(this);
        }
    }
}
