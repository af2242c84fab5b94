using UnityEngine;
using System.Collections.Generic;

public class EntityStraitLineStreering : MonoBehaviour {
	private Transform target;
	private bool active;
	
	private List<Transform> currentRacers;
	
	private Vector2 target_direction = new Vector2();
	
	/// <summary>
	/// The turn speed.
	/// </summary>
	public float turnSpeed = 1,
	/// <summary>
	/// The accel.
	/// </summary>
	accel = 1;
	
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
		// Run here so collisionCenter is ready before the first steering call.
		CalculateCollisionCenter();
		facing = new Vector2(0.5f,-0.5f);		
	}
	
	void CalculateCollisionCenter()
	{
		
		collisionCenter =new Vector2(transform.position.x, transform.position.y);
		var spriteRenderer = transform.GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			var dx = spriteRenderer.bounds.size.x;
			var dy = spriteRenderer.bounds.size.y;				
			// Half the bounds size is added here, unlike EntitySteering which adds the full size.
			collisionCenter.x += dx/2;
			collisionCenter.y += dy/2;
		}
	}

	
	// Update is called once per frame
	
	void Update () {
		CalculateCollisionCenter();
		
		if (!active) {
			if (target != null) {
				var distance_from_target = Vector2.Distance(target.position ,transform.position);
				// Activates within 20 units and never deactivates.
				if (distance_from_target < 20) {
					active = true;
				}
			}
		} else {
			HandleMovements();
			UpdateAndHandleMovement(Time.deltaTime);	
		}
		
		// The player is appended to the visible racers so the closest one, player included,
		// becomes the next target.
		currentRacers = LevelManager.Instance.QueryVisibleRacers();
		currentRacers.Add(PlayerManager.Instance.GetPlayer());
		CheckNearRacers();
	}
	
	void HandleMovements()
	{
		if (target != null) {
			var distance_from_target = Vector2.Distance(target.position , transform.position);
			targetPosition = new Vector2(target.position.x, target.position.y);

			
			GoTowards(targetPosition, true);
		}
	}
	
	/// <summary>
	/// Updates the and handle movement.
	/// </summary>
	/// <param name="delta">Delta.</param>
	public void UpdateAndHandleMovement(float delta) {
		
		// The delta argument is replaced by Time.deltaTime.
		delta = Time.deltaTime;
		
		var v = transform.position;
		v.x += velocity.x * delta;
		v.y += velocity.y * delta;
		transform.position = v;
		
		// you could also leave position unmodified and use rb.velocity/rb.angularV but meh :/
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
		// Writes into facing; the returned vector is the unchanged input.
		this.facing.Set(x, y);
		
		return vector;
	}
	
	/// <summary>
	/// Turn the specified direction.
	/// </summary>
	/// <param name="direction">Direction.</param>
	public void turn(float direction) {
		var dt = Time.deltaTime;
		RotateVector(facing, direction * turnSpeed * dt);
	}

	public void thrust() {
		var dt = Time.deltaTime;
		// Velocity is replaced, not accumulated, so speed is accel * dt along the normalised
		// direction with no inertia.
		velocity = new Vector2(target_direction.x * accel * dt, target_direction.y * accel * dt);
	}
	
	
	/// <summary>
	/// Gos the towards or away.
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	/// <param name="forceThrust">Force thrust.</param>
	/// <param name="isAway">Is away.</param>
	public void GoTowardsOrAway(Vector2 targetPos, bool forceThrust, bool isAway) {
		target_direction = (targetPos - collisionCenter);
		if (isAway) {
			target_direction *= -1;
		}
		// Normalised so speed does not grow with distance to the target; a zero vector stays zero.
		target_direction.Normalize();
		var dot = Vector2.Dot(facing, target_direction);
		if (forceThrust || dot >0) {
			thrust();
		}
	}
	
	/// <summary>
	/// Angle the specified vector.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="vector">Vector.</param>
	public static float Angle(Vector2 vector) {
		var angle = (Mathf.Atan2(vector.y, vector.x) * (180 / Mathf.PI));
		if (angle < 0) angle += 360;
		return angle;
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

    /// <summary>
    /// Check for near racers
    /// </summary>
	private void CheckNearRacers()
    {	
		// Starts at infinity so the first non-null racer always becomes the target.
		float closestDistance = Mathf.Infinity;

		for (int i = 0; i < currentRacers.Count; i++)
        {
				// Null entries are skipped; if all are null the previous target is kept.
				if (currentRacers[i] != null)
				{
					float dist = Vector3.Distance(currentRacers[i].position, this.gameObject.transform.position);
					
					if (dist < closestDistance)
					{
						closestDistance = dist;
						target = currentRacers[i];
					}
				}
        }
    }
}
