/*
 * Spawns copies of a prefab around this object once a target comes close, until a count runs out.
 * Each frame, Update checks the target's squared distance; once active, it never turns off and
 * counts a timer down between spawns.
 */
using UnityEngine;

public class EntityFactory : MonoBehaviour {

	public GameObject entityToCreateObject;
	private bool active = false;
	public Transform target;
	public float itemsCount = 20;

	private Vector2 to_target = new Vector2();
	private Vector2 targetPosition = new Vector2();
	private Vector2 distance_target_vector = new Vector2();

	private float timeToCreateNewOne = 0.1f;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if(active == false)
	    {
	    	if(target != null)
	        {
	            distance_target_vector.Set(target.position.x - transform.position.x, target.position.y - transform.position.y);
	            // Dotting the vector with itself gives the squared distance, so the limit of 30
	            // means a radius of about 5.48 units.
	            float squaredDistance = Vector2.Dot(distance_target_vector, distance_target_vector);

	            if(squaredDistance < 30f)  
	            {
	                active = true;
	            }
	        }
	    }
	    else
	    {

	    	if(entityToCreateObject != null && itemsCount > 0)
	    	{
	    		if(timeToCreateNewOne <= 0f)
	    		{
	    			timeToCreateNewOne = 0.1f;
	    			Instantiate(entityToCreateObject, new Vector3(transform.position.x + Random.Range(-1f,1f), transform.position.y + Random.Range(-1f,1f), transform.position.z), Quaternion.identity);
	    			itemsCount--;
	    		}
	    		else
	    		{
	    			// The timer falls by ten per second, so a reset value of 0.1 lasts about 0.01
	    			// seconds.
	    			timeToCreateNewOne-= 10f*Time.deltaTime;
	    		}

	    	}
	    }

	}
}
