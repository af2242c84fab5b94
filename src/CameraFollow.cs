using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Vector2 maxXAndY;		// The maximum x and y coordinates the camera can have.
	public Vector2 minXAndY;		// The minimum x and y coordinates the camera can have.
	public float xMargin = 1f;		// Distance in the x axis the player can move before the camera follows.
	public float yMargin = 1f;		// Distance in the y axis the player can move before the camera follows.
	public float xSmooth = 8f;		// A smoothing value for following on the X axis.
	public float ySmooth = 8f;		// A smoothing value for following on the Y axis.
	private float smoothTime = 1;
	public float dampTime = 0.3f;
	private Vector3 velocity = Vector3.zero;
	public float distanceXFromPlayer = 0.1f;
	public float distanceYFromPlayer = 0.5f;
	
	// here stores the y coordinate that we refference to negotiate its value. 
	private float targetMinY;
	private float targetMaxY;
	private Camera mainCamera;
	private Transform mainTransform;
	private float orgSmoothTime;
	private float minYSmoothVelocity;
	private float maxYSmoothVelocity;
	private Transform refLimitDown;
	private Transform refLimitUp;
	private float yDownBumper;
	private float yUpBumper;
	private float orgDampTime;
	private float cameraZSmoothTime = 0.8f; 
	private float zDestination;
	private float zTransform;
	private float cameraZZoomVelocity;
	private float initialHeight;
	private bool fieldOfViewChanging;
	private bool activeFollower = true;
	
	public bool ActivateFollow {
		set { activeFollower = value;}
	}
	
	void Awake()
	{
		mainCamera = Camera.main;
		mainTransform = transform;
		targetMaxY = maxXAndY.y;
		targetMinY = minXAndY.y;
		refLimitDown = GameObject.Find("Limit_Ref_Down").transform;
		refLimitUp = GameObject.Find("Limit_Ref_Up").transform;
		// Offsets of the two reference markers from the camera's starting height; the limits
		// updater adds or subtracts these to place the camera Y limits relative to ray hits.
		yDownBumper = mainCamera.transform.position.y-  refLimitDown.position.y;
		yUpBumper =  refLimitUp.position.y - mainCamera.transform.position.y;
		orgDampTime = dampTime;
		orgSmoothTime = this.smoothTime;
		zTransform = mainCamera.fieldOfView;
		zDestination = mainCamera.fieldOfView;
		// Half the frustum height at the camera's depth; the camera sits at negative z, so the
		// distance is the negated z.
		initialHeight = FrustumHeightAtDistance(-mainCamera.transform.position.z);
	}
	
	private void InitialHeightChanged()
	{
		initialHeight = FrustumHeightAtDistance(-mainCamera.transform.position.z);
	}
	
	public float DownBumper {
		get {
			return yDownBumper;
		}
	}
	
	public float UpBumper {
		get {
			return yUpBumper;
		}
	}
	
	private Vector3 getPlayerPosition()
	{
		// With no player, the origin is used, which would pull margin checks toward zero.
		if(PlayerManager.Instance.GetPlayer() != null) 
		{
			return PlayerManager.Instance.GetPlayer().position;	
		}
		return Vector3.zero;
	}
	
	private bool CheckXMargin()
	{
		// Returns true if the distance between the camera and the player
		// in the x axis is greater than the x margin.
		
		return Mathf.Abs(mainTransform.position.x - getPlayerPosition().x) > xMargin;
	}
	
	private bool CheckYMargin()
	{
		// Returns true if the distance between the camera and the player
		// in the y axis is greater than the y margin.
		return Mathf.Abs(mainTransform.position.y - getPlayerPosition().y) > yMargin;
	}
	
	void FixedUpdate ()
	{
		// Following stops once the camera is within 0.1 of the right-hand X limit, so the camera
		// freezes there rather than being clamped.
		if(mainTransform.position.x < maxXAndY.x - 0.1)
		{
			if(activeFollower){
				TrackPlayer3dWay();
			}
		}
	}
	
	void Update(){
		UpdateYLimits();
	}
	
	void TrackPlayer()
	{
		float destinationX = mainTransform.position.x;
		float destinationY = mainTransform.position.y;
		if(CheckXMargin())
		{
			destinationX = Mathf.Lerp(mainTransform.position.x, getPlayerPosition().x, xSmooth * Time.deltaTime);
		}
		
		if(CheckYMargin())
		{
			destinationY =  Mathf.Lerp(mainTransform.position.y, getPlayerPosition().y, ySmooth * Time.deltaTime);
		}
		
		destinationX = Mathf.Clamp(destinationX, minXAndY.x, maxXAndY.x);
		destinationY = Mathf.Clamp(destinationY , minXAndY.y, maxXAndY.y);
		
		Vector3 newPosition = mainTransform.position;
			
		newPosition.Set(destinationX, destinationY, mainTransform.position.z);
		mainTransform.position = newPosition;
	}
	
	void TrackPlayer3dWay()
	{
		if(PlayerManager.Instance.GetPlayer() != null) 
		{
			Vector3 playerViewportPos = mainCamera.WorldToViewportPoint(getPlayerPosition());
						// Offset that would put the player at viewport point (distanceXFromPlayer,
						// distanceYFromPlayer), e.g. (0.1, 0.5) keeps the player near the left
						// edge and vertically centred.
						Vector3 offsetToPlayer = getPlayerPosition() - mainCamera.ViewportToWorldPoint(new Vector3(distanceXFromPlayer, distanceYFromPlayer, playerViewportPos.z));
						Vector3 cameraDestination = mainTransform.position + offsetToPlayer;
						cameraDestination.x = Mathf.Clamp(cameraDestination.x, minXAndY.x, maxXAndY.x);
						cameraDestination.y = Mathf.Clamp(cameraDestination.y, minXAndY.y, maxXAndY.y);
			
						// Field of view eases toward zDestination each physics step; when it gets
						// within 0.1 of it after a change, the limits are rebased once.
						zTransform = Mathf.SmoothDamp(zTransform, zDestination, ref cameraZZoomVelocity, cameraZSmoothTime);
						mainCamera.fieldOfView = zTransform;
						if(Mathf.Abs(zTransform - zDestination) < 0.1f && fieldOfViewChanging )
						{
							fieldOfViewChanging = false;
							// Limits are updated before initialHeight is refreshed, because the
							// offset is measured against the old height.
							DoCameraLimitsUpdate();
							InitialHeightChanged();
						}
						mainTransform.position = Vector3.SmoothDamp(mainTransform.position, cameraDestination, ref velocity, dampTime) ;
		}
	}
	
	public float ZDestination {
		set {
			zDestination = value;
			fieldOfViewChanging = true;
		}
	}
	
	public float CameraZSmoothTime {
		set {
			cameraZSmoothTime = value;
		}
	}
	void UpdateYLimits()
	{
		if(PlayerManager.Instance.GetPlayer() != null) 
		{
			Vector3 playerScreenPos = mainCamera.WorldToScreenPoint(PlayerManager.Instance.GetPlayer().position);
			// Renderer height in world units is compared with a screen pixel position, so the
			// margin is small; near either screen edge the limits snap (smoothTime 0) and the
			// follow damping is shortened.
			if(playerScreenPos.y < PlayerManager.Instance.GetPlayer().renderer.bounds.size.y ||
			   playerScreenPos.y > Screen.height - PlayerManager.Instance.GetPlayer().renderer.bounds.size.y )
			{
				// do quick changing of the camera based on the target location
				smoothTime = 0.0f;
				dampTime = 0.1f;
			}
			else{
				smoothTime = orgSmoothTime;
				dampTime = orgDampTime;
			}
		}
		// Limits ease toward the targets set by UpdateMinY and UpdateMaxY rather than jumping.
		minXAndY.y = Mathf.SmoothDamp(minXAndY.y, targetMinY , ref minYSmoothVelocity,smoothTime);
		maxXAndY.y = Mathf.SmoothDamp(maxXAndY.y, targetMaxY, ref maxYSmoothVelocity,smoothTime);
	}
	
	// these are the methods that will be used for changeing the camera max and min Ys
	public void UpdateMinY(float newY)
	{
		targetMinY = newY;
		// Velocity is reset so a new target starts easing from rest instead of carrying momentum
		// from the previous one.
		minYSmoothVelocity = 0.0f;
	}
	
	public void UpdateMaxY(float newY)
	{
		targetMaxY = newY;
		maxYSmoothVelocity = 0.0f;
	}
	
	public void ApplyMinMaxValues(PersistableVector2 minValues, PersistableVector2 maxValues)
	{
		// Restoring sets the current and target limits together, so no easing runs after a load; a
		// null argument leaves that side unchanged.
		if(minValues != null)
		{
			this.minXAndY.y = minValues.Y;
			this.targetMinY = minValues.Y;
		}
		if(maxValues != null)
		{	
			this.maxXAndY.y = maxValues.Y;
			this.targetMaxY = maxValues.Y;
		}
	}
	
	public PersistableVector2 GetPersistableMinValues()
	{
		// The target value is saved, not the eased one, so a load lands on where the limit was
		// heading.
		return new PersistableVector2(minXAndY.x, targetMinY);
	}
	
	public PersistableVector2 GetPersistableMaxValues()
	{
		return new PersistableVector2(maxXAndY.x , targetMaxY);
	}
	
	private float FrustumHeightAtDistance(float distance)
	{
		return distance * Mathf.Tan(mainCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
	}
	
	private void DoCameraLimitsUpdate()
	{
		float newHeight = FrustumHeightAtDistance(-mainCamera.transform.position.z);
		// use the new height and calcaulte the bumper down value
		float CameraOffset = newHeight - initialHeight;
		
		CameraLimitsUpdater limitsUpdater = PlayerManager.Instance.GetCameraUpdatorScript();
		if(limitsUpdater != null)
		{
			limitsUpdater.YDownBumper = limitsUpdater.YDownBumper + CameraOffset;
			limitsUpdater.YUpBumper = limitsUpdater.YUpBumper + CameraOffset;
		}
	}
}
