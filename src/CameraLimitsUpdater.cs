/*
 * Each physics step casts two unbounded vertical rays from a point 6 units right of the player,
 * down against one limit layer and up against another, and passes each hit's Y, pushed inward by a
 * bumper, to the camera follower as its new target minimum or maximum Y. Start copies the bumpers
 * from that follower, and they can later be changed through the properties.
 */
using UnityEngine;

/* 
 * This CameraLimitsUpdater updates the camera based on a ray cast from the players position.
 * 
 */
public class CameraLimitsUpdater : MonoBehaviour {
		
	private RaycastHit2D hit;
	private LayerMask mask = (LayerMask)9;
	private Vector3 rayPos;
	private CameraFollow camFollow;
	private float yDownBumper ;
	private float yUpBumper ;
	private Camera m_CashedCamera;
	
	void Awake()
	{
		m_CashedCamera = Camera.main;
	}
	
	void DrawRay(Vector3 start, Vector3 dir, Color color)
    {
        Debug.DrawRay(start, dir, color);
    }
	
	void Start () {
		camFollow = m_CashedCamera.GetComponent<CameraFollow>();
		yDownBumper = camFollow.DownBumper;
		yUpBumper = camFollow.UpBumper;
	}
	
	public float YDownBumper {
		get {
			return yDownBumper;
		}
		set {
			yDownBumper = value;
		}
	}
	
	public float YUpBumper {
		get {
			return yUpBumper;
		}
		set {
			yUpBumper = value;
		}
	}
	
	void FixedUpdate () {
		
		if(PlayerManager.Instance.GetPlayer() == null){return;}
		
		rayPos = PlayerManager.Instance.GetPlayer().position; 
		rayPos.x = PlayerManager.Instance.GetPlayer().position.x + 6; 
		DrawRay(rayPos, -Vector2.up,Color.blue);
		// Shifting 1 by the layer index builds the single-layer mask the raycast expects.
		hit = Physics2D.Raycast(rayPos, -Vector2.up, Mathf.Infinity,(1 << GameConstants.CAMDLIMITS_LAYER_INTVALUE));
		if(hit) {
			// The bumper lifts the floor limit, e.g. a hit at y = -2 with a bumper of 3 gives a
			// minimum of 1.
			camFollow.UpdateMinY(hit.transform.position.y + yDownBumper);
		} 
		hit = Physics2D.Raycast(rayPos, Vector2.up, Mathf.Infinity, (1 << GameConstants.CAMULIMITS_LAYER_INTVALUE));
		if(hit) {
			// Subtracting the bumper lowers the ceiling limit below the hit object.
			camFollow.UpdateMaxY(hit.transform.position.y - yUpBumper);
		} 
	}
}
