using UnityEngine;

public class EntitySteering : MonoBehaviour {
	
	
	
	/// <summary>
	/// The amount.
	/// </summary>
	public float amount=1,
	/// <summary>
	/// The turn speed.
	/// </summary>
	turnSpeed=1,
	/// <summary>
	/// The accel.
	/// </summary>
	accel=1;
	
	/// <summary>
	/// The alive.
	/// </summary>
	public bool alive = true;
	
	/// <summary>
	/// The alive time.
	/// </summary>
	public float aliveTime;
	
	/// <summary>
	/// The dead counter.
	/// </summary>
	float deathCounter=50;
	
	/// <summary>
	/// The velocity.
	/// </summary>
	public Vector2 velocity = new Vector2();
	/// <summary>
	/// The facing.
	/// </summary>
	public Vector2 facing = new Vector2();
	/// <summary>
	/// The collision center.
	/// </summary>
	public Vector2 collisionCenter = new Vector2();
	/// <summary>
	/// The target position.
	/// </summary>
	Vector2 targetPosition = new Vector2();

	
	private bool running;
	public Transform target;
	
	/// <summary>
	/// The run_distance.
	/// </summary>
	public float run_distance =5;
	
	#region unityMethods
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
	}
	
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// Run here so collisionCenter is valid before any steering call made before the first
		// Update.
		CalculateCollisionCenter();
		// Facing must be non-zero; a zero vector gives no turn direction and no thrust.
		facing = new Vector2(0.1f,0);
		
		
	}
	
	void CalculateCollisionCenter()
	{
		
		// Recomputed every frame from the current position plus half the bounds size.
		collisionCenter =new Vector2(transform.position.x, transform.position.y);
		var spriteRenderer = transform.GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			var dx = spriteRenderer.bounds.size.x;
			var dy = spriteRenderer.bounds.size.y;				
			collisionCenter.x += dx/2;
			collisionCenter.y += dy/2;
		}
	}
	
	private bool active;
	private float timeStayed;
	private float maxTimeToStay=3;
	
	// Update is called once per frame
	void Update () {
		CalculateCollisionCenter();
		
		if (!active) {
			if (target != null) {
				var distance_from_target = Vector2.Distance(target.position ,transform.position);
				// Stays idle until the target comes within 10 units, then never goes back to idle.
				if (distance_from_target < 10) {
					active = true;
				}
			}
		} else {
			timeStayed +=Time.deltaTime;
			
			HandleMovements();
			UpdateAndHandleMovement(Time.deltaTime);
			
		}
	}
	
	void HandleMovements()
	{
		if (target != null) {
			var distance_from_target = Vector2.Distance(target.position , transform.position);
			
			
			targetPosition = new Vector2(target.position.x,target.position.y);
			
			if (running) {
				// Compares a plain distance against run_distance squared, so with the default 5
				// the flee zone is 25 units.
				var near = distance_from_target < Mathf.Pow(run_distance, 2);
				if (near) {
					GoAway(targetPosition, true);
				} else {
					thrust();
				}
				
				// Running stops past 5 units and starts below 3; the gap between them keeps the
				// state from flipping every frame.
				if (distance_from_target > 5) {
					running = false;
				}
				
			} else {
				GoTowards(targetPosition, true);
				
				if (distance_from_target < 3) {
					running = true;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Updates the and handle movement.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void UpdateAndHandleMovement(float delta) {
		
		// The delta argument is overwritten, so callers cannot pass their own time step.
		delta = Time.deltaTime;
		// apply drag
		velocity *= Mathf.Pow(0.97f, delta * 30);
		// update angle & movement
		transform.localEulerAngles = new Vector3(0, 0, Angle(facing) + 90);
		
		var v = transform.position;
		v.x += velocity.x * delta;
		v.y += velocity.y * delta;
		transform.position = v;
		
		// you could also leave position unmodified and use rb.velocity/rb.angularV but meh :/
	}
	
	
	/// <summary>
	/// Turn the specified direction.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void turn(float direction) {
		var dt = Time.deltaTime;
		// RotateVector writes the rotated result into facing itself; the returned value is the
		// unrotated input.
		RotateVector(facing, direction * turnSpeed * dt).Normalize();
	}
	
	/// <summary>
	/// Thrust the specified amount.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void thrust(float amount) {
		var dt = Time.deltaTime;
		velocity += new Vector2(facing.x * accel * amount * dt, facing.y * accel * amount * dt);
	}

	public void thrust() {
		var dt = Time.deltaTime;
		velocity += new Vector2(facing.x * accel * dt, facing.y * accel * dt);
	}

	
	/// <summary>
	/// Angle the specified vector.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="vector">Vector.</param>
	public static float Angle(Vector2 vector) {
		// Atan2 returns -180..180; adding 360 to negatives maps the result to 0..360.
		var angle = (Mathf.Atan2(vector.y, vector.x) * (180 / Mathf.PI));
		if (angle < 0) angle += 360;
		return angle;
	}
	
	/// <summary>
	/// Rotates the vector.
	/// </summary>
	/// <returns>The vector.</returns>
	/// <param name="vector">Vector.</param>
	/// <param name="angle">Angle.</param>
	public Vector2 RotateVector(Vector2 vector, float angle) {
		var rad = angle * (Mathf.PI / 180);
		var vectorX = vector.x;
		var vectorY = vector.y;
		
		var cos = Mathf.Cos(rad);
		var sin = Mathf.Sin(rad);
		
		var x = vectorX * cos - vectorY * sin;
		var y = vectorX * sin + vectorY * cos;
		// Result is stored in facing rather than in the vector argument.
		this.facing.Set(x, y);
		
		return vector;
	}
	
	/// <summary>
	/// Gos the towards or away.
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	/// <param name="forceThrust">Force thrust.</param>
	/// <param name="isAway">Is away.</param>
	public void GoTowardsOrAway(Vector2 targetPos, bool forceThrust, bool isAway) {
		var direction = (targetPos - collisionCenter);
		if (isAway) {
			direction *= -1;
		}
		// The z of the cross product gives the side: positive means the direction is
		// counterclockwise from facing, so turn left.
		var cross = Vector3.Cross(facing, direction);
		if (cross.z > 0) {
			turn(1);
		} else {
			turn(-1);
		}
		// Without forceThrust, thrust only happens while the target is in front (positive dot).
		var dot = Vector2.Dot(facing, direction);
		if (forceThrust || dot > 0f) {
			thrust();
		}
	}
	
	/// <summary>
	/// Gos the towards.
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	/// <param name="forceThrust">Force thrust.</param>
	public void GoTowards(Vector2 targetPos, bool forceThrust) {
		GoTowardsOrAway(targetPos, forceThrust, false);
	}
	
	/// <summary>
	/// Gos the away.
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	/// <param name="forceThrust">Force thrust.</param>
	public void GoAway(Vector2 targetPos, bool forceThrust) {
		GoTowardsOrAway(targetPos, forceThrust, true);
	}
    #endregion
}
