/*
 * Steers an entity in 2D toward or away from a target. It stays idle until the target comes within
 * a squared distance of 30. It then lives for three seconds, switching between hunting the target
 * and running from it, before destroying itself. Steering turns the facing vector toward the goal
 * and adds thrust along it. Velocity decays on each update, the tracked position is written into
 * the transform's x and y, and the rotation comes from the facing angle.
 */
using UnityEngine;
using System.Collections;

public class OldMovableEntity : MonoBehaviour {

	// trigger instigator
	public float hitPoints;
	public float maxHitPoints;
	public float aliveTime; 
	public float amount = 1.0f;
	public float turnSpeed = 1.0f;
	public float accel = 1.0f;
	public bool alive = true;
	public bool MovingEntity = true;
	private float deathCounter = 50.0f;
	public Vector2 position = new Vector2(); // actual 2d position
	public Vector2 velocity = new Vector2(); // actual 2d velocity
	public Vector2 facing = new Vector2(); // stores the orientation of each entity
	public Vector2 collisionCenter = new Vector2();// used to search for radius of collision
	public ArrayList collisionPoints = new ArrayList();
	
	public Transform target;
	private Vector2 to_target = new Vector2();
	private Vector2 targetPosition = new Vector2();
	private float run_distance = 10f;
	private Vector2 distance_target_vector = new Vector2();
	private bool running;
	/// <summary>
	/// Stays false until the target first comes close, and is never reset.
	/// </summary>
	private bool active = false;
	private float timeStayed = 0.0f;
	private float maxTimeToStay = 3.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void Awake(){		
		position = new Vector2(transform.position.x,transform.position.y);
		collisionCenter = new Vector2(transform.position.x,transform.position.y);
		facing = new Vector2(0.1f,-0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(active == false){
			// check if passed the required distance, to start acting
			if(target != null){
				distance_target_vector = new Vector2(target.position.x - position.x,target.position.y - position.y);
				// A vector dotted with itself gives its squared length, so 30 here means a
				// distance under about 5.5 units.
				float distance = Vector2.Dot(distance_target_vector,distance_target_vector);
				
				// the squared norm of our distance_target_vector
				if(distance < 30){
					active = true;
				}
			}
			
		}else{
			// Lifetime counts only active frames; Destroy takes effect at the end of the frame, so
			// this frame's movement still runs.
			timeStayed += Time.deltaTime;
			if(timeStayed > maxTimeToStay){
				// destroying this instance
				Destroy(this.gameObject);
			}
			HandleMovements();
			UpdateAndHandleMovement(Time.deltaTime);
		}
		
	}// end Update
	
	void HandleMovements(){
		
		if(target != null){
		
			to_target = new Vector2(target.position.x - position.x,target.position.y - position.y);
			float distance = Vector2.Dot(to_target,to_target);
			targetPosition = new Vector2(target.position.x ,target.position.y);
			
			// checking if it is running
			if(running){
				// check if it is far away enought so it should stop
				bool isFarEnough = (distance < Mathf.Pow(run_distance,2));
				if(isFarEnough){
					GoAway(targetPosition,true);	
				}else{
					thrust();
				}
				// checking if running and distance is big enough to stop running
				if(distance > 50){
					running = false;
				}
			}else{
				// entity is hunting the target, the player
				GoTowards(targetPosition,true);
				
				// checking if the target is close enough so it will try to run again
				if(distance < 20){
					running = true;
				}
				
			}
		}// end if
	}// end Handle movements
	
	public void UpdateAndHandleMovement(float delta){
		
		// The passed delta is replaced by a fixed step, so the motion per update is the same
		// whatever the frame time.
		delta = 0.019937355f;
		
		// Damping: 0.019937355 × 30 ≈ 0.598, and 0.97^0.598 ≈ 0.982, so velocity loses about 1.8%
		// per update.
		velocity *= Mathf.Pow(0.97f, delta * 30);
		
		position.x += velocity.x * delta;
		position.y += velocity.y * delta;
		// The collision centre moves with the entity.
		collisionCenter = position;
		
		transform.localEulerAngles = new Vector3(0,0,Angle(facing));
		
		Vector3 pos = transform.position;
		pos.x = position.x;
		pos.y = position.y;
		transform.position = pos;
	}
	
	public void turn(float direction)
	{
		float delta = 0.019937355f;
		// The turn takes effect through RotateVector, which stores the rotated result in facing.
		RotateVector(facing, direction * turnSpeed * delta).Normalize();
	}

	public void thrust(float amount)
	{
		float delta = 0.019937355f;
		velocity += new Vector2(facing.x * accel * amount * delta, facing.y * accel * amount * delta);
	}

	public void thrust()
	{
		float delta = 0.019937355f;
		velocity += new Vector2(facing.x * accel * delta, facing.y * accel * delta);
	}
	
	public static float Angle(Vector2 vector)
	{
  		// Converts radians to degrees and moves negative angles into 0 to 360, so facing (0.1,
  		// -0.1) gives -45, which becomes 315.
  		float angle = Mathf.Atan2(vector.y, vector.x) * 57.29578f;//write out conversion fully
  		if (angle < 0)
    		angle += 360;
  		return angle;
	}
	
	public Vector2 RotateVector(Vector2 vector, float angle)
	{
  		float cosine;
  		float sine;
  		float theNewX;
  		float theNewY;

  		// Converts degrees to radians, then applies the standard 2D rotation, so rotating (1, 0)
  		// by 90 gives (0, 1).
  		angle *= 0.017453292f;//write out conversion fully
  		cosine = Mathf.Cos(angle);
  		sine = Mathf.Sin(angle);
  		theNewX = vector.x * cosine - vector.y * sine;
  		theNewY = vector.x * sine + vector.y * cosine;
  		facing = new Vector2(theNewX,theNewY);
  		return vector;
	}
	
	public void GoTowardsOrAway(Vector2 targetPos, bool forceThrust, bool isAway)
	{
  		// The offset is measured from collisionCenter, the entity's current position; going away
  		// simply flips the offset.
  		Vector2 offset = (targetPos)- collisionCenter;

  		if(isAway){
  			offset *= -1;
  		}
  		// aToTheRightOfB = a.x * b.y - a.y * b.x;
  		float toTheRight = facing.x * offset.y - facing.y * offset.x;
  		if(toTheRight > 0){
    	  turn(1);
  		}else{
    		turn(-1);
  		}

  		// Thrust happens only when the target lies in the front half-plane, unless forceThrust is
  		// set; every caller in this class passes true.
  		float inFront = Vector2.Dot(facing,offset);

  		if(forceThrust || inFront > 0){
    		thrust();
  		}
	}
	
	public void GoTowards(Vector2 targetPos, bool forceThrust)
	{
  		GoTowardsOrAway(targetPos,forceThrust,false);
	}

	public void GoAway(Vector2 targetPos, bool forceThrust)
	{
  		GoTowardsOrAway(targetPos,forceThrust,true);
	}
}
