using UnityEngine;
 
public class WonderMovement : MonoBehaviour
{
    // Speed control
    [SerializeField]
    float Speed = 1f;
 
    // Range control
    [SerializeField]
    float Range = 2f;
	
	
	// Cached Transform
	private Transform m_CashedTransform;
	
 
    // Random point
    private Vector3 wayPoint;

    // Where the current direction was picked
    private Vector3 wanderStart;
 
    void Awake()
    {
		// Cache the transform for the new system
		m_CashedTransform = transform;
    }
	
	
    void Start()
    {
        Wander();
    }
 
    void Update()
    {
        // Move our position a step closer to the target.
		m_CashedTransform.position += m_CashedTransform.TransformDirection(wayPoint) * Speed * Time.deltaTime;
 
        // Picks a new random direction once the object is more than 2 units from where it took the
        // current one.
        if ((m_CashedTransform.position - wanderStart).magnitude > 2f)
        {
            Wander();
        }
    }
 
    // Move the object
    void Wander()
    {
        // Both axes in -Range..Range, z kept at 0 for the 2D plane.
        wayPoint = new Vector3(Random.Range(-Range, Range), Random.Range(-Range, Range), 0f);
        wanderStart = m_CashedTransform.position;
    }
}
