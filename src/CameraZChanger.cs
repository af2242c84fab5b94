/*
 * On the first player contact with its 2D trigger, hands the camera follower a smoothing time and
 * a target field of view, which the follower then eases toward.
 */
using UnityEngine;

public class CameraZChanger : MonoBehaviour {
	public float newZValue = 0f;
	public float cameraChangeSpeed = 0.8f;
	private Plane[] planes;
	private CameraFollow m_CashedFlow;
	private Camera m_CashedCamera;
	private bool effectApplied;
	
	// Use this for initialization
	void Start () {
		m_CashedFlow = Camera.main.gameObject.GetComponent<CameraFollow>();
		m_CashedCamera = Camera.main;
	}
	
	private float FrustumHeightAtDistance(float distance)
	{
		return distance * Mathf.Tan(m_CashedCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == GameConstants.PLAYER_OBJ_TAG && m_CashedFlow != null
			&& !effectApplied)
		{
			// Setting the flag first makes every later entry do nothing.
			effectApplied = true;
			m_CashedFlow.CameraZSmoothTime = cameraChangeSpeed;
			m_CashedFlow.ZDestination = newZValue;
		}
	}
}
