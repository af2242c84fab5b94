using UnityEngine;
 
public class OneShootMovement : MonoBehaviour
{
    /// <summary>
    /// An xAngle of 90 gives sin 1 and cos 0, so the gizmo line stays in the XY plane at the given
    /// yAngle.
    /// </summary>
    float xAngle = 90;
    float distance = 10;
 
    public float yAngle;
	private Transform m_CashedTransform;
	
	private Vector3 finalPositionForce;
	
	private float timeToAsddTorque=1f;
 
    void Awake()
    {
		// Cache the transform for new system
		m_CashedTransform = transform;
    }
    void Start()
    {
    }
	
	void Update(){
		
	}
	
	void OnDrawGizmos()
	{
		// Compute final forces
		float endX = transform.position.x + distance * Mathf.Sin(xAngle * Mathf.PI / 180) * Mathf.Cos(yAngle * Mathf.PI / 180);
		float endY = transform.position.y + distance * Mathf.Sin(xAngle * Mathf.PI / 180) * Mathf.Sin(yAngle * Mathf.PI / 180);
		float endZ = transform.position.z + distance * Mathf.Cos(xAngle * Mathf.PI / 180);

		finalPositionForce = new Vector3(endX, endY, endZ);
		Debug.DrawLine(transform.position, finalPositionForce, Color.green);
	}
	
    // Move the object
    public void Wander()
    {
		// Update the position of the new cached system and apply phisics
		m_CashedTransform.rotation = Quaternion.AngleAxis(yAngle, Vector3.forward);
		// Force along the rotated right axis, so yAngle sets the push direction in degrees from
		// +X.
		m_CashedTransform.rigidbody2D.AddForce(m_CashedTransform.right * 50);
				
		// Apply torque
		m_CashedTransform.rigidbody2D.AddTorque(10);
    }
}
