/*
 * Moves an entity by writing its position directly each frame, with no Rigidbody2D. A
 * self-restarting coroutine re-rolls the per-frame step every 2 seconds, and FixRotations turns
 * the sprite toward that step. The object destroys itself once it is more than
 * maxLagDistanceToKill away while behind the player on x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;



public class NoPhysicsMovableEntity : MonoBehaviour {
	


	private Camera m_CashedCamera;
	private Transform m_CashedTransform;
	private bool fixedAngle;
	private float oldAngle = 0;
	private float angle;
	private Vector2 velocity = Vector2.zero;
	private float minXForce = 5;
	private float minYForce = 2.5f;
	private float maxXForce = 10;
	private float maxYForce = 5;
	public bool killOnLagging = true;
	public float maxLagDistanceToKill = 5f;
	private  int yDirection = 1;
	
	private void Awake()
	{	

		m_CashedCamera = Camera.main;
		m_CashedTransform = transform;
		
		
	}
	
	private void Start()
	{	


		StartCoroutine(AddRandomeForce());

		// Integer Random.Range gives 5 to 9, scaled by the current frame time; the y part is
		// always 0.
		float xValue = Random.Range(5,10)* Time.deltaTime;
		float yValue = Random.Range(0,0)* Time.deltaTime;
		velocity = new Vector2(xValue,yValue);
		
		
	}
	

	
	private void Update()
	{	
		
		ApplyForces();
		
		FixRotations();

		if(killOnLagging)
		{
			CheckEntityLifeTime();
		}
		
	}

	private void CheckEntityLifeTime()
	{

		if (PlayerManager.Instance.GetPlayer() != null)
		{
			if(PlayerManager.Instance.GetPlayer().position.x > m_CashedTransform.position.x)
			{
				float distance = Vector3.Distance(PlayerManager.Instance.GetPlayer().position,m_CashedTransform.position);
				
				// Only entities behind the player are checked; with the default 5, a distance just
				// over 5 units removes it.
				if(Mathf.Abs(distance) > maxLagDistanceToKill)
				{
					Destroy(this.gameObject);
				}
				
			}
		}
		
	}



	private void FixRotations()
	{
		if(velocity.x > 0.7f)
		{
			fixedAngle = true;
			angle = getVelocityAngle();
			angle = Mathf.LerpAngle(oldAngle, angle, Time.deltaTime*10);
			if (angle < 0)
				angle = 360 + angle;
			m_CashedTransform.localEulerAngles = Vector3.forward * angle;
		}else if (velocity.x > 0 && velocity.x < 0.1 && oldAngle < 350 && oldAngle > 10) {
			fixedAngle = true;
			angle = Mathf.LerpAngle(oldAngle, 0, Time.deltaTime);
			m_CashedTransform.localEulerAngles = Vector3.forward * angle;
		} else {
			fixedAngle = false;
		}

		oldAngle = m_CashedTransform.localEulerAngles.z;
	}
	
	IEnumerator AddRandomeForce()
	{	
		// The step is fixed at roll time from that frame's deltaTime, e.g. 7 at 0.016 s gives
		// 0.112 units per frame until the next roll. With yDirection 1, the y step is always
		// upward.
		velocity.x = Random.Range (minXForce, maxXForce)* Time.deltaTime;
		velocity.y = Random.Range (minYForce, maxYForce)* Time.deltaTime * yDirection;
		
		yield return new WaitForSeconds(2);
		StartCoroutine(AddRandomeForce());
	}
	
	private void ApplyForces()
	{	
		// z is forced to 0 on every move.
		m_CashedTransform.position = new Vector3(m_CashedTransform.position.x+velocity.x,m_CashedTransform.position.y+velocity.y, 0);

	}
	
	private float getVelocityAngle()
	{	
		
		float signedAngle = Vector2.Angle(velocity,Vector2.right);
		
		if(Vector3.Cross(velocity,Vector2.right).z>0)
			signedAngle = 360 - signedAngle;
		
		return signedAngle;
	}



}
