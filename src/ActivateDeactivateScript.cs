using UnityEngine;
using System.Collections.Generic;

public class ActivateDeactivateScript : MonoBehaviour {
	
	[System.Serializable]
    public  enum CheckTypes
    {
    	FrustumPure = 1,
		ObjectDistance = 2
    }
 
    [System.Serializable]
    public  enum HandleTypes
    {
    	PhysicsEnableCheck = 1,
		WholeEnableCheck = 2,
    }
	
    private Camera m_CashedCamera;
	
	private Transform m_CashedTransform;
	
	
	// define the main checks
	public CheckTypes selectedType = CheckTypes.ObjectDistance;
	
	// define if we want to deactivate the whole game object or we want to activate/deactivate just its physics
	public HandleTypes selectedHandleType = HandleTypes.WholeEnableCheck;
	
	// Control the amount of distance needed in order to update the activation and deactivation of the children
	private float distanceThreashold = 10;

	
	
	// used to control the distance between the camera and the player (in the 2d representation is not taken into account)
	private float calculatedFrustumValue;

	// Vector3 and variable to caclculate the distance traveled
	private float distanceTraveled;
	private float playerDistanceFromCamera;
	private Vector3 oldPosition;
	
	
	
	/// <summary>
	///  Control the colliders cache
	/// </summary>
	private Dictionary<int, Collider2D> collidersCache = new Dictionary<int, Collider2D>();
	
	
	private bool checkParent = true;
	
	private int itemsCount;
	private Transform child;
	private Collider2D collider;

	// Use this for initialization
	void Awake () {

		// Camera.main must exist in Awake; calculateFrustumValues reads its field of view and
		// aspect.
		m_CashedCamera = Camera.main;
		
		// Cache the transform
		m_CashedTransform = transform;
		cacheColliders(m_CashedTransform);

		// Cache the initial player position just if is not null
		if (PlayerManager.Instance.GetPlayer() != null) {
			oldPosition = new Vector3(PlayerManager.Instance.GetPlayer().position.x,PlayerManager.Instance.GetPlayer().position.y,PlayerManager.Instance.GetPlayer().position.z);

			// Calculate the the distance between the 2 objects
			playerDistanceFromCamera = PlayerManager.Instance.GetPlayer().position.z - m_CashedCamera.transform.position.z;
		} else { 
			// Manage the start where the player is actually "hiding within" (for future testing validation only) - can be used as boss active value to activate certain objects
			oldPosition = new Vector3(0,0,0);
			
			// Calculate the the distance between the 2 objects
			playerDistanceFromCamera = oldPosition.z - m_CashedCamera.transform.position.z;
		}
		
		
	
		// set a calculated frustum value based on the distance between the 2 objects
		calculatedFrustumValue = calculateFrustumValues(playerDistanceFromCamera);
	}
	
	private void cacheColliders(Transform transformToCahe)
	{
		Collider2D coll = null;
		Transform tChild = null;
		for (int i=0;i<transformToCahe.childCount;i++) // start caching the collider2D elements
		{
			tChild = transformToCahe.GetChild(i);
			
			// Children named with the acid wall suffix are skipped, along with their own children.
			if (tChild.name.EndsWith(GameConstants.ACID_WALL_STRING))
				continue;
			
			coll = tChild.collider2D;
			
			if (coll != null) // avoid adding the game objects if we dont have a valid collider
			{
				// Keyed by instance ID; a duplicate ID would make Add throw.
				collidersCache.Add(tChild.GetInstanceID(),coll);
			}
						
			// in order to be able to have deeper level of children , we need to add the whole cache in a recursive speed again
			if (tChild.childCount > 0)
			{
				// Recursion reaches grandchildren so nested colliders are cached too.
				cacheColliders(tChild);
			}
		}
	}
	
	
	// Use this for initialization
	void Start () {

		// if the type is DistanceCheck instantly do a check 
		if (selectedType == CheckTypes.ObjectDistance) {
			// ObjectDistance does an immediate pass so pieces start in the right state before any
			// movement.
			DistanceFrustumCheck(m_CashedTransform);
			DistanceFrustumCheckMainTransform();
		}
		
		// if we don't have any entity on the main piece we just skip it and use just the children
		if (gameObject.GetComponent<SpriteRenderer>() == null) {
			// Without a SpriteRenderer on the root only the children are handled in frustum mode.
			checkParent = false;
		}
		
	}
	
	void  OnLevelWasLoaded (int level)
	{
		// if the type is DistanceCheck instantly do a check 
		if (selectedType == CheckTypes.ObjectDistance) {
			DistanceFrustumCheck(m_CashedTransform);
			DistanceFrustumCheckMainTransform();
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// fail safe - escape if we dont have a player
		if (PlayerManager.Instance.GetPlayer() == null)
			return;
		
		if (selectedType == CheckTypes.ObjectDistance) {
			
			// calculate just if we traveled a good distance
			if (distanceTraveled >= calculatedFrustumValue) {
				
				// do the check for parent and for children
				DistanceFrustumCheckMainTransform();
				// Runs only after the player has moved the view width along x since the last pass.
				DistanceFrustumCheck(m_CashedTransform);
					
				// reset distanceTraveled value
				distanceTraveled = 0;
				
				// cache the old player position in order to
				oldPosition = new Vector3(PlayerManager.Instance.GetPlayer().position.x,PlayerManager.Instance.GetPlayer().position.y,PlayerManager.Instance.GetPlayer().position.z);
			} else {
				// check the player distance, forwards or backwards
				distanceTraveled = Mathf.Abs(PlayerManager.Instance.GetPlayer().position.x -oldPosition.x);
			}
			
		} else {
			
			// do the frustum check on our list of children
			itemsCount = 0;
			
			// do the check upon the parent just if this is needed
			if (checkParent) {
				RealFrustumCheckForMainTransform();
			}
			
			RealFrustumCheck(m_CashedTransform);
		}
		
	}
	
	private void RealFrustumCheck(Transform transformToCheckWith) {
		// Only direct children are tested here; deeper levels are not visited.
		for (int i=0;i<transformToCheckWith.childCount;i++)
		{
			// cashin the child not to mess with anymore than once + more readable 
			child = transformToCheckWith.GetChild(i);
			
			
			if (child.renderer != null) {
				// we do the check for every child
				if (GeometryUtility.TestPlanesAABB(Setup.GetCameraPlanes, child.renderer.bounds))
				{
					// check which type of handle is selected
					if (selectedHandleType == HandleTypes.WholeEnableCheck)
					{
						if (!child.gameObject.activeSelf)
							child.gameObject.SetActive(true);
					}else {
						// PhysicsEnableCheck only affects children whose collider was cached.
						collidersCache.TryGetValue(child.GetInstanceID(),out collider);
						if (collider != null) {
							if (!collider.enabled)
								collider.enabled = true;
						}
					}
				}
				else
				{
					if (selectedHandleType == HandleTypes.WholeEnableCheck)
					{
						if (child.gameObject.activeSelf)
							child.gameObject.SetActive(false);
					}else {
						collidersCache.TryGetValue(child.GetInstanceID(),out collider);
						if (collider != null) {
							if (collider.enabled)
								collider.enabled = false;
						}
					}
				}
			}
				
				
			// for more robustness
			itemsCount ++;
		}
		
	}
	
	private void RealFrustumCheckForMainTransform() {
		if (m_CashedTransform.renderer != null)
		{
			if (GeometryUtility.TestPlanesAABB(Setup.GetCameraPlanes, m_CashedTransform.renderer.bounds))
			{
				// check which type of handle is selected
				if (selectedHandleType == HandleTypes.PhysicsEnableCheck)
				{
					if (m_CashedTransform.collider2D != null)
						if (!m_CashedTransform.collider2D.enabled)
							m_CashedTransform.collider2D.enabled = true;
				}else {
					if (!m_CashedTransform.gameObject.activeSelf)
						m_CashedTransform.gameObject.SetActive(true);
				}
			}
			else
			{
				if (selectedHandleType == HandleTypes.PhysicsEnableCheck)
				{
					if (m_CashedTransform.collider2D != null)
						if (m_CashedTransform.collider2D.enabled)
							m_CashedTransform.collider2D.enabled = false;
				}else {
					if (m_CashedTransform.gameObject.activeSelf)
						m_CashedTransform.gameObject.SetActive(false);
				}
			}
		}
	}
	
	
	
	
	
	

	/// <summary>
	/// Distances the frustum check.
	/// </summary>
	/// <param name="transformToCheckUpon">Transform to check upon.</param>
	private void DistanceFrustumCheck(Transform transformToCheckUpon)
	{
		Transform t = null;
		// A transform with the fillers name is not walked at all, children included.
		if (transformToCheckUpon.name == GameConstants.F_FILLERS)
			return;

		for (int i=0;i<transformToCheckUpon.childCount;i++)
		{
			t = transformToCheckUpon.GetChild(i);
			
			if (t.renderer != null)
			{				
				// do the magic check
				float distanceBetween = Mathf.Abs(Vector3.Distance(t.position,PlayerManager.Instance.GetPlayer().position));
				// Pieces within 1.5 view widths of the player are kept on, e.g. 30 units for a 20
				// unit wide view.
				if ( distanceBetween <= calculatedFrustumValue * 1.5f) 
				{
					if (selectedHandleType == HandleTypes.WholeEnableCheck)
					{
						if (!t.gameObject.activeSelf)
							t.gameObject.SetActive(true);
					}else {
						collidersCache.TryGetValue(t.GetInstanceID(),out collider);
						if (collider != null) {
							if (!collider.enabled)
								collider.enabled = true;
						}
					}
				}
				else
				{
					if (selectedHandleType == HandleTypes.WholeEnableCheck)
					{
						if (t.gameObject.activeSelf)
							t.gameObject.SetActive(false);
					}else {
						collidersCache.TryGetValue(t.GetInstanceID(),out collider);
						if (collider != null) {
							if (collider.enabled)
								collider.enabled = false;
						}
					}
				}
			}
			
			
			if (transformToCheckUpon.childCount > 0)
			{
				// Recurses into each child; a child with no children just returns.
				DistanceFrustumCheck(t);
			}
		}
	}
	
	/// <summary>
	/// Distances the frustum check main transform.
	/// </summary>
	private void DistanceFrustumCheckMainTransform()
	{
		if (m_CashedTransform.renderer != null)
		{
			// do the magic check
			float distanceBetween = Vector3.Distance(m_CashedTransform.position,PlayerManager.Instance.GetPlayer().position);
			if ( distanceBetween <= calculatedFrustumValue * 1.5f) 
			{
				if (selectedHandleType == HandleTypes.PhysicsEnableCheck)
				{
					if (m_CashedTransform.collider2D != null)
						if (!m_CashedTransform.collider2D.enabled)
							m_CashedTransform.collider2D.enabled = true;
				}else {
					if (!m_CashedTransform.gameObject.activeSelf)
						m_CashedTransform.gameObject.SetActive(true);
				}
			}
			else
			{
				if (selectedHandleType == HandleTypes.PhysicsEnableCheck)
				{
					if (m_CashedTransform.collider2D != null)
						if (m_CashedTransform.collider2D.enabled)
							m_CashedTransform.collider2D.enabled = false;
				}else {
					if (m_CashedTransform.gameObject.activeSelf)
						m_CashedTransform.gameObject.SetActive(false);
				}
				
			}
		}

		
	}
	
	/// <summary>
	/// Calculates the frustum values.
	/// </summary>
	/// <returns>The frustum values.</returns>
	/// <param name="distance">Distance.</param>
	private float calculateFrustumValues(float distance)
	{
		// Height of the view at that depth from the vertical field of view; e.g. distance 10 and
		// FOV 60 gives about 11.5.
		float height = 2f*distance*Mathf.Tan(m_CashedCamera.fieldOfView*0.5f*Mathf.Deg2Rad);
		// Width is height times aspect; this width is the threshold used for all distance checks.
		float width = height*m_CashedCamera.aspect;
		// return our value
		return width;
	}
}
