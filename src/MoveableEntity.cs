/*
 * Drives an AI swimmer along a waypoint route with physics. A self-restarting coroutine picks a
 * force every 0.1 s and hands it to a Vector3SmoothDamper. FixedUpdate applies the damper's
 * vector, turns the body to face its motion, clamps speed and bends velocity toward the next
 * waypoint. Nothing moves until EnableCollisionWithFloorAndRood sets startedSwimming. attackMe
 * queues a lunge that the next coroutine pass carries out. doDie stops the coroutines and blocks
 * FixedUpdate through dead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


public class MoveableEntity : MonoBehaviour
{

    private Camera m_CashedCamera;
    private Transform m_CashedTransform;
    private Vector3SmoothDamper smoothDamper;
    private Vector3 ForceInAction = Vector3.zero;

    private float oldAngle = 0;
    private float angle;
    private Vector3 DestinationVector = Vector2.zero;


    public bool killOnLagging = false;
    private Rigidbody2D m_CashedRigidBody;
    private Plane[] planes;

    private float minXForce = 10;
    private float minYForce = 10;
    private float maxXForce = 20;
    private float maxYForce = 20;
    public float maxLagDistanceToKill = 250f;
    private bool npcCollisionActive = true;
    private float timeStayedInsideCollision = 0;
    private float maxTimeToStayInsideCollision = 1f;
    public float intelligenceFactor = 1;

    public bool finishedRace = false;
    public int racePosition = 0;



    private Vector2 maxVelocity;
    private Vector2 appliedForces;

    private int route;

    private Vector2 nextWayPoint;

    public float IntelligenceFactor
    {
        get
        {
            return this.intelligenceFactor;
        }
        set
        {
            this.intelligenceFactor = value;
            // Multiplies the current cap rather than a base value, so the factor compounds: value
            // 0 gives 0.5, 2.5 gives 1.0, 5 gives 1.5, and setting 5 twice gives 2.25.
            this.maxVelocity = this.maxVelocity * (0.5f + value / 5f);

        }
    }

    bool attacking;
    bool startedSwimming;
    Vector2 Dir;
    float delay;
    float timeBetweenAttacks = 10f;
    private bool dead;
    private float lastAttackTime;
    private Transform attackTarget;
    private float forceFactor;
    private LayerMask floorMask = 11;
    private List<Transform> queriedTransforms = new List<Transform>();

    public delegate void EntityDestroyedDelegate(Transform transform);
    public event EntityDestroyedDelegate OnEntityDestroyedEvent;

    private void Awake()
    {
        m_CashedCamera = Camera.main;
        m_CashedTransform = transform;
        this.smoothDamper = this.gameObject.AddComponent<Vector3SmoothDamper>();

        m_CashedRigidBody = this.rigidbody2D;
        this.rigidbody2D.gravityScale = SettingsAppliedValues.GetGravityValue();


        maxVelocity.x = SettingsAppliedValues.getMaxXVelocity();
        maxVelocity.y = SettingsAppliedValues.getMaxYVelocity();

        appliedForces.x = SettingsAppliedValues.getXForceValue();
        appliedForces.y = SettingsAppliedValues.getYForceValue();

        this.route = LevelManager.Instance.wayPointCont.assignARoute();

        this.timeBetweenAttacks = Random.Range(8f, 16f);
    }

    private void Start()
    {
        // Starts weightless with a push of 30 to the right; EnableCollisionWithFloorAndRood later
        // restores the settings gravity.
        m_CashedTransform.rigidbody2D.gravityScale = 0;
        m_CashedRigidBody.velocity = new Vector2(30, 0);

        this.nextWayPoint = LevelManager.Instance.wayPointCont.GetRouteNextWPFrom(m_CashedTransform.position, this.route);

    }

    public void StartSwiming()
    {
        StartCoroutine(AddRandomeForce());
        this.nextWayPoint = LevelManager.Instance.wayPointCont.GetRouteNextWPFrom(m_CashedTransform.position, this.route);
    }

    public void DisableCollisionWithFloorAndRood()
    {
        // As a trigger the collider passes through other colliders until
        // EnableCollisionWithFloorAndRood turns it back.
        this.rigidbody2D.collider2D.isTrigger = true;
    }
    public void EnableCollisionWithFloorAndRood()
    {
        startedSwimming = true;
        StartCoroutine(AddRandomeForce());
        m_CashedTransform.rigidbody2D.gravityScale = SettingsAppliedValues.GetGravityValue();
        this.rigidbody2D.collider2D.isTrigger = false;
    }

    private void Update()
    {
        planes = GeometryUtility.CalculateFrustumPlanes(m_CashedCamera);
    }

    private void FixedUpdate()
    {
        // Before startedSwimming is set, and after doDie, no forces, rotation or speed limits are
        // applied.
        if (dead||!startedSwimming)
            return;


        ApplyForces();

        FixRotations();

        LimitSpermVelocity();

        if (killOnLagging)
        {
            CheckEntityLifeTime();
        }

		Dir = nextWayPoint - (Vector2)m_CashedTransform.position;

		// Only when velocity points more than 40 degrees away from the waypoint is it rotated
		// toward it. The turn is at most Time.deltaTime*10 radians per step, i.e. 0.2 rad (about
		// 11.5 degrees) at a 0.02 s fixed step. Speed stays the same because the magnitude delta
		// is 0.
		if (Mathf.Abs(Vector2.Angle(m_CashedRigidBody.velocity, Dir)) > 40)
		{
			
			m_CashedRigidBody.velocity = Vector3.RotateTowards(m_CashedRigidBody.velocity, Dir, Time.deltaTime * 10f, 0.0f);
			
		}

    }

    private void CheckEntityLifeTime()
    {

        if (PlayerManager.Instance.GetPlayer() != null)
        {
            if (PlayerManager.Instance.GetPlayer().position.x > m_CashedTransform.position.x)
            {
                float distance = Vector3.Distance(PlayerManager.Instance.GetPlayer().position, m_CashedTransform.position);
            }
        }

    }

    private void FixRotations()
    {
        // Above 0.7 on x the physics rotation is locked and the sprite eases toward the velocity's
        // heading. Near-zero forward speed with a tilt of more than 10 degrees eases it back to
        // level. Otherwise physics rotates the body freely.
        if (m_CashedRigidBody.velocity.x > 0.7f)
        {
            m_CashedRigidBody.fixedAngle = true;
            angle = getVelocityAngle();
            angle = Mathf.LerpAngle(oldAngle, angle, Time.deltaTime * 10);
            if (angle < 0)
                angle = 360 + angle;
            m_CashedTransform.localEulerAngles = Vector3.forward * angle;

            
        } else if (m_CashedRigidBody.velocity.x > 0 && m_CashedRigidBody.velocity.x < 0.1 && oldAngle < 350 && oldAngle > 10)
        {
            m_CashedRigidBody.fixedAngle = true;
            angle = Mathf.LerpAngle(oldAngle, 0, Time.deltaTime);
            m_CashedTransform.localEulerAngles = Vector3.forward * angle;

        }
        else m_CashedRigidBody.fixedAngle = false;

        // Read back from the transform, so the next frame lerps from the angle actually applied.
        oldAngle = m_CashedTransform.localEulerAngles.z;
    }

    IEnumerator AddRandomeForce()
    {
		// The attack branch runs once per attackMe call: it clears the flag and lunges with force
		// 1000 toward the target, but only if the target is ahead on x.
		if (this.attacking){

						this.attacking = false;

						if (attackTarget.position.x > this.transform.position.x) {
								Vector2 dir = (Vector2)(attackTarget.position - this.transform.position);
								dir.Normalize();

								this.rigidbody2D.AddForce(1000*dir);
						}
		} else {
				// Once the entity passes the current waypoint on x, it fetches the next one on its
				// route.
				if (m_CashedTransform.position.x >= nextWayPoint.x)
				{

					 nextWayPoint = LevelManager.Instance.wayPointCont.GetRouteNextWPFrom(m_CashedTransform.position, this.route);
				} 

	            forceFactor = 1f;

	            // Full force when the waypoint is above or the body is at rest, a fifth of it
	            // otherwise.
	            if (nextWayPoint.y > m_CashedTransform.position.y || m_CashedTransform.rigidbody2D.velocity.sqrMagnitude <= 0f)
	            {
	                ForceInAction.y = appliedForces.y * forceFactor;
	                ForceInAction.x = appliedForces.x * forceFactor;
	            } else 
	            {
	                ForceInAction.y = appliedForces.y*forceFactor / 5f;
	                ForceInAction.x = appliedForces.x*forceFactor/5f;
	            }

	            // Jitters y around its value: for y = 10 the added amount is between -4.5 and 5.5,
	            // giving 5.5 to 15.5.
	            ForceInAction.y += Random.Range(-ForceInAction.y/2f+0.5f, ForceInAction.y/2f+0.5f) ;
	            this.smoothDamper.SetAffectedVector(ref ForceInAction);
	            this.smoothDamper.SetDestinationVector(ref DestinationVector);

        }

        this.delay = 0.1f;
        yield return new WaitForSeconds(this.delay);
        
        // Restarts itself instead of looping; StopAllCoroutines in doDie ends the chain.
        StartCoroutine(AddRandomeForce());

    }

    private void ApplyForces()
    {


        m_CashedRigidBody.AddForce(this.smoothDamper.AffectedVector);

    }

    private float getVelocityAngle()
    {

        // Vector2.Angle is unsigned (0 to 180), and the cross product's z equals -vy, so downward
        // motion flips the angle. For example, velocity (1, -1) gives 360 - 45 = 315.
        float signedAngle = Vector2.Angle(m_CashedRigidBody.velocity, Vector2.right);

        if (Vector3.Cross(m_CashedRigidBody.velocity, Vector2.right).z > 0)
            signedAngle = 360 - signedAngle;

        return signedAngle;
    }


    private void EscapedToFollowPlayer()
    {

         Transform currentPlayer= PlayerManager.Instance.GetPlayer();
        if(PlayerManager.Instance.GetPlayer() != null )
        {
            // Random.Range with ints excludes the top, so the entity is placed 2 to 5 player
            // widths behind the player.
            float dist = currentPlayer.renderer.bounds.size.x * Random.Range(2, 6);
            float height = currentPlayer.renderer.bounds.size.y;

            m_CashedTransform.position = PlayerManager.Instance.GetPlayer().position - new Vector3(dist, 0, 0);
        }
    }


    private void LimitSpermVelocity()
    {
        // x is capped only from above, y on both sides, each axis on its own.
        if (this.rigidbody2D.velocity.x > maxVelocity.x)
        {

            this.rigidbody2D.velocity = new Vector2(maxVelocity.x, this.rigidbody2D.velocity.y);
        }

        if (this.rigidbody2D.velocity.y > maxVelocity.y)
        {

            this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, maxVelocity.y);
        }

        if (this.rigidbody2D.velocity.y < -maxVelocity.y)
        {

            this.rigidbody2D.velocity = new Vector2(this.rigidbody2D.velocity.x, -maxVelocity.y);
        }
    }

    private void OnDestroy()
    {

        if (m_CashedTransform == null)
        {
            return;
        }

        // Deregisters from the race before listeners of OnEntityDestroyedEvent receive the
        // transform.
        RaceManager.Instance.DeRegisterRacer(m_CashedTransform);
        

        
        if (OnEntityDestroyedEvent != null)
        {
            OnEntityDestroyedEvent(m_CashedTransform);
        }
    }

    public void doDie()
    {
        this.StopAllCoroutines();
        this.dead = true;

        // Death sequence: spin, draw above others and pop upward under heavy gravity with the
        // collider off, then destroy after 2 seconds.
        this.gameObject.AddComponent<ConstantRotator>();
        this.GetComponent<SpriteRenderer>().sortingOrder = 10;
        this.rigidbody2D.velocity = Vector2.zero;
        this.rigidbody2D.gravityScale = 40;
        this.rigidbody2D.drag = 1;
        this.rigidbody2D.AddForce(new Vector2(0, 1000));
        this.rigidbody2D.collider2D.enabled = false;
        Destroy(this.gameObject, 2f);
    }

    public void attackMe(Transform sperm)
    {

		// Ignored while an attack is pending or until timeBetweenAttacks seconds have passed since
		// the last one. The target is told by message, and the lunge happens on the next
		// AddRandomeForce pass.
		if (!attacking && Time.time-lastAttackTime> this.timeBetweenAttacks) {
			sperm.SendMessage("youAreBeingAttacked",true);
            this.attackTarget = sperm;
            this.lastAttackTime = Time.time;
            this.attacking = true;
        }
    }
}
