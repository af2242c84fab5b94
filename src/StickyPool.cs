/*
 * Turns a sprite pond into a sticky trap. Awake lays a hidden chain of trigger spheres just under
 * the top edge, linked by fixed joints, scatters bubble sprites on the surface and builds the
 * stretch sprites. Update pins the pond back in place every frame. When DeactivateSperm catches
 * the Sperm, a hidden ghost sphere is jointed to the nearest chain sphere and drives the Sperm's
 * position. Forces fed through applyForcesToRigiBody build up in forceToApply, which FixedUpdate
 * applies as impulses and Update damps toward zero. A joint break runs JointJustBroken, which
 * frees the Sperm, destroys the ghost and stops the energy drain.
 */
using UnityEngine;
using System.Collections.Generic;

public class StickyPool : MonoBehaviour {

	public delegate void StickyPoolEnteredDelegate();

	public delegate void StickyPoolExitedDelegate();

	/// <summary>
	/// These events are static, so every pond raises the same pair and subscribers cannot tell
	/// which pond fired.
	/// </summary>
	public static event StickyPoolEnteredDelegate OnStickyPoolEnteredEvent;

	public static event StickyPoolExitedDelegate OnStickyPoolExitedEvent;

	/// <summary>
	/// The object being held; Update does nothing further while it is null, and getCashedSperm
	/// reads its Sperm component.
	/// </summary>
	private Transform affectedTransform;
	



	
	

	/// <summary>
	/// Update restores this pose every frame so joint forces never move the pond; the rotation
	/// stays identity because it is not read from the transform.
	/// </summary>
	Vector3 initialTransformPosition = Vector3.zero;
	Quaternion initialTransformRotation = Quaternion.identity;

	Transform m_CashedTransform;
	/// <summary>
	/// Set on the first player trigger contact and cleared when the joint breaks; while false,
	/// Update eases the vertical stretch back to the surface.
	/// </summary>
	bool itemTouched = false;
	bool jointsCreated = false;
	bool spermEscaped = false;
	float stickenessRepeatCounter = 0f;
	bool forceThreasholdReached = false;
	bool inBoundsChange = false;

	/// <summary>
	/// Non-null only between a capture and its release; it gates the ghost update, force damping,
	/// impulses and new pushes.
	/// </summary>
	FollowerTransform attachedGhost =  null;
	JointBreakMessageHandler messageHandler = null;

	
	/// <summary>
	/// Leftmost chain sphere, which is frozen in place, so its height is a fixed reference for the
	/// ghost's floor.
	/// </summary>
	Transform initialChildTransform = null;
	
	static string GhostTransformName = "GhostTransform";
	static string SpriteStretcherName = "SpriteToStrercher";
	/// <summary>
	/// DeactivateSperm finds chain spheres among the pond's children by this name, which skips the
	/// bubbles and side sprites parented there too.
	/// </summary>
	static string InternalPoolCreationObjectName = "InternalPoolCreationObject";
	
	
	
	Vector2 startPointPosition = Vector2.zero;
	Vector2 spermStartPosition = Vector2.zero;
	/// <summary>
	/// Sperm height at release; Update eases it toward the surface so the vertical stretch shrinks
	/// away.
	/// </summary>
	float spermExitPosition = 0f;
	float strethchVelocity = 0f;
	float spermXExitPoint = 0f;

	float timeToAddToTerrain = 0.9f;

	float dampTime = 0.4f;
	float timeToApply = 0f;

	Vector3 velocity = Vector3.zero;

	Vector3 forceToApply = Vector3.zero;
	Vector3 forceCurrentValue = Vector3.zero;

	/// <summary>
	/// Each incoming push is divided by this, so higher values make the pond harder to pull
	/// against.
	/// </summary>
	public float stickiness = 2f;
	private float breakingForce = 10000f;

	Sperm m_CashedSperm;
	float stretchFactor = 0f;

	Bounds poolBounds;

	FixedJoint joint = null;

	static int ghostCount = 0;

	List<Vector2> pathPointsList = new List<Vector2> ();


	/// <summary>
	/// Each drain tick takes acidDecrementPerSecond units, so with a 0.1 s interval and 0.5 per
	/// tick the level loses 5 units a second.
	/// </summary>
	public static float decrementInterval = 0.1f;
	public static float acidDecrementPerSecond = 0.5f;

	public Texture2D stretchTexture = null;
	private Sprite createdStretchSprite = null;
	private Transform createdStretchSpriteTransform = null;
	private float spriteInitialWidth = 0f;

	public Sprite stretchTextureLeft = null;
	private Transform stretchTextureLeftTransform = null;
	/// <summary>
	/// Written by CreateSprite, which runs for the left sprite and then the right, so the right
	/// sprite's size wins when both exist.
	/// </summary>
	private float spriteInitialHeight = 0f;
	private float spriteInitialWidthItem = 0f;

	public Sprite stretchTextureRight = null;
	private Transform stretchTextureRightTransform = null;

	public List<GameObject> explodingBubblesPrefabs = new List<GameObject> ();

	/// <summary>
	/// Only y is used: the world height of the pond's top edge.
	/// </summary>
	Vector3 poolSurfaceCoordinates = Vector3.zero;

	/// <summary>
	/// The transform must be cached first because every builder below reads m_CashedTransform; the
	/// stretch sprites start hidden.
	/// </summary>
	void Awake() {
		m_CashedTransform = transform;
		initialTransformPosition = m_CashedTransform.position;


		CreateAndConfigure3DPrimitives ();
		CreateStretchSprite ();
		CreateInternalStretchSprites ();
		DeactivateSpriteRenderer ();
		DeactivateSpriteStretchRenderer ();

		CreateAndConfigureExplodingBubbles ();
		CalculatePoolSurfaceCoordinates ();

		poolBounds = m_CashedTransform.renderer.bounds;
	}

	/// <summary>
	/// Surface height is the pool centre plus half its scaled sprite height, so with y = 4, scale 2
	/// and sprite height 3 the surface lands at 4 + 3.
	/// </summary>
	void CalculatePoolSurfaceCoordinates ()
	{
		SpriteRenderer poolCashedSpriteRenderer = m_CashedTransform.GetComponent<SpriteRenderer> ();
		float spriteHeight = poolCashedSpriteRenderer.sprite.bounds.size.y * m_CashedTransform.localScale.y;
		float spriteYPosition = m_CashedTransform.position.y;
		poolSurfaceCoordinates.x = 0f;
		poolSurfaceCoordinates.y = spriteYPosition + spriteHeight / 2f;
	}

	/// <summary>
	/// Spawns one copy of each prefab at a random scale from 0.5 to 1.5 and a random x that keeps
	/// it inside the pond's width, parented to the pond on its sorting layer.
	/// </summary>
	void CreateAndConfigureExplodingBubbles ()
	{
		SpriteRenderer poolCashedSpriteRenderer = m_CashedTransform.GetComponent<SpriteRenderer> ();
		float spriteWidth = poolCashedSpriteRenderer.sprite.bounds.size.x * m_CashedTransform.localScale.x;
		float spriteHeight = poolCashedSpriteRenderer.sprite.bounds.size.y * m_CashedTransform.localScale.y;
		float spriteYPosition = m_CashedTransform.position.y;

		for (int i = 0; i < explodingBubblesPrefabs.Count; i ++)
		{
			GameObject bubble = explodingBubblesPrefabs[i];
			bubble = Instantiate(bubble, new Vector3(0,0,0), Quaternion.identity) as GameObject;

			float scale = Random.Range(0.5f, 1.5f);
			bubble.transform.localScale = new Vector3(scale, scale, 0f);

			float bubbleWidth = bubble.transform.renderer.bounds.size.x;
			float bubbleHeight = bubble.transform.renderer.bounds.size.y;

			float offset = 1f * scale;

			// Subtracting the scale sinks each bubble: with scale 1 and height 2 the centre sits
			// 0.5 above the surface, leaving half a unit below it.
			bubbleHeight -= offset;

			float bubbleXPosition = Random.Range(m_CashedTransform.position.x - spriteWidth / 2 + bubbleWidth / 2, m_CashedTransform.position.x + spriteWidth /2  - bubbleWidth / 2);
			bubble.transform.position = new Vector3(bubbleXPosition, spriteYPosition + spriteHeight / 2 + bubbleHeight / 2, 0);
			bubble.renderer.sortingLayerID = m_CashedTransform.renderer.sortingLayerID;
			bubble.transform.parent = m_CashedTransform;
		}
	}

	/// <summary>
	/// Places an invisible trigger sphere every 2 units across the pond, 1 unit below its top edge,
	/// and joins each one to the next with a FixedJoint on the earlier sphere. The end spheres are
	/// fully frozen and the inner ones move only in x and y, so the chain can sag between fixed
	/// anchors.
	/// </summary>
	void CreateAndConfigure3DPrimitives() {
		SpriteRenderer poolCashedSpriteRenderer = m_CashedTransform.GetComponent<SpriteRenderer> ();
		
		if (poolCashedSpriteRenderer != null) {
			float spriteWidth = poolCashedSpriteRenderer.sprite.bounds.extents.x * 2  * m_CashedTransform.localScale.x;
			float spriteHeight = poolCashedSpriteRenderer.sprite.bounds.extents.y * 2 * m_CashedTransform.localScale.y;
			
			Transform previousObject = null;
			// The int cast comes before the halving, so a width of 9.4 gives spheres at -4, -2, 0,
			// 2 and 4; counting up from -k in steps of 2 always lands on k, so both ends are
			// frozen.
			for (int x = (int)-spriteWidth / 2; x <= (int)spriteWidth / 2; x += 2) {
				GameObject primitive = GameObject.CreatePrimitive (PrimitiveType.Sphere);
				primitive.name = InternalPoolCreationObjectName;
				primitive.renderer.enabled = false;
				
				primitive.transform.position = new Vector3 (m_CashedTransform.position.x + x, m_CashedTransform.position.y + spriteHeight / 2 - 1, m_CashedTransform.position.z);
				primitive.transform.parent = m_CashedTransform;
				
				Rigidbody primitiveRigidBody = primitive.AddComponent<Rigidbody> ();
				primitiveRigidBody.collider.isTrigger = true;
				primitiveRigidBody.angularDrag = 0;
				
				if (x == (int)-spriteWidth / 2 || x == (int)spriteWidth / 2) {
					primitiveRigidBody.constraints = RigidbodyConstraints.FreezeAll;
				} else {
					primitiveRigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
				}
				primitiveRigidBody.useGravity = false;
				if (initialChildTransform == null) {
					initialChildTransform = primitive.transform;
				}
				
				if (previousObject != null) {
					FixedJoint stickyFixedJoint = previousObject.gameObject.AddComponent<FixedJoint> ();
					stickyFixedJoint.connectedBody = primitive.rigidbody;
				}
				
				previousObject = primitive.transform;
			}
		}
	}

	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Looks up the Sperm once and reuses it, so affectedTransform must be set before the first
	/// call.
	/// </summary>
	Sperm getCashedSperm()
	{
		if (m_CashedSperm == null) {
			m_CashedSperm = affectedTransform.GetComponent<Sperm> ();
		}
		return m_CashedSperm;
	}



	// Update is called once per frame
	void Update () 
	{

		// The pond is re-pinned before the null check, so this happens even while nothing is held.
		m_CashedTransform.position = initialTransformPosition;
		m_CashedTransform.rotation = initialTransformRotation;

		if (affectedTransform == null) {
			return;	
		}


		Sperm sperm = getCashedSperm ();
		if (sperm != null) {
			if(attachedGhost != null)
			{
				// Physics moves the ghost, and this call copies the ghost's position onto the
				// Sperm.
				attachedGhost.Update(Time.deltaTime);
			}
			CheckInBounds();
		}

		if(attachedGhost != null)
		{
			// Fades the accumulated push over about dampTime, so a single input becomes a short
			// burst instead of a steady force.
			forceToApply = Vector3.SmoothDamp(forceToApply, Vector3.zero, ref velocity, dampTime);
		}


		if(!itemTouched)
		{
			spermExitPosition = Mathf.SmoothDampAngle(spermExitPosition, poolSurfaceCoordinates.y, ref strethchVelocity, 1f);

			if(Mathf.Abs(poolSurfaceCoordinates.y - spermExitPosition) < 0.1f)
			{
				DeactivateSpriteStretchRenderer();
			}
		}


		float magnitudeDiff = Mathf.Floor(oldMagnitude - forceToApply.magnitude);
		oldMagnitude = forceToApply.magnitude;


		StretchSprite ();
		StretchSpriteLeftRight ();
	}

	/// <summary>
	/// Builds a sprite from the whole texture with its pivot at the bottom-left and leaves it
	/// unparented; spriteInitialWidth is its unscaled world width, which StretchSprite uses to turn
	/// a distance into an x scale.
	/// </summary>
	void CreateStretchSprite()
	{
		if (stretchTexture == null) {
			return;	
		}


		GameObject spriteObject = new GameObject(SpriteStretcherName);
		SpriteRenderer spriteRendererComponent = spriteObject.AddComponent<SpriteRenderer>();

		createdStretchSprite = new Sprite();
		Rect textureRect = new Rect(0,0,stretchTexture.width, stretchTexture.height);

		createdStretchSprite = Sprite.Create(stretchTexture, textureRect, Vector2.zero);

		spriteRendererComponent.sprite = createdStretchSprite;

		spriteInitialWidth = createdStretchSprite.bounds.extents.x * 2;

		createdStretchSpriteTransform = spriteObject.transform;
	}

	void CreateInternalStretchSprites()
	{
		stretchTextureLeftTransform = CreateSprite (stretchTextureLeft);
		stretchTextureRightTransform = CreateSprite (stretchTextureRight);
	}

	/// <summary>
	/// Returns null for a missing sprite, and StretchSpriteLeftRight then does nothing unless both
	/// side sprites exist.
	/// </summary>
	Transform CreateSprite(Sprite spriteToDealWith)
	{

		if (spriteToDealWith == null) {
			return null;
		}

		GameObject spriteObject = new GameObject("SpriteToStrercher");
		SpriteRenderer spriteRendererComponent = spriteObject.AddComponent<SpriteRenderer>();


		spriteRendererComponent.sprite = spriteToDealWith;

		spriteInitialHeight = spriteToDealWith.bounds.size.y;
		spriteInitialWidthItem = spriteToDealWith.bounds.size.x;

		spriteObject.renderer.sortingLayerID = m_CashedTransform.renderer.sortingLayerID;

		spriteObject.transform.parent = m_CashedTransform;

		return spriteObject.transform;
	}

	void ActivateSpriteRenderering()
	{
		if (stretchTextureLeft != null && stretchTextureLeftTransform != null) {
			stretchTextureLeftTransform.renderer.enabled = true;
		}

		if (stretchTextureRight != null && stretchTextureRightTransform != null) {
			stretchTextureRightTransform.renderer.enabled = true;
		}

	}

	void DeactivateSpriteRenderer ()
	{
		if (createdStretchSpriteTransform != null) {
			createdStretchSpriteTransform.renderer.enabled = false;
		}
	}

	void DeactivateSpriteStretchRenderer()
	{
		if (stretchTextureLeft != null && stretchTextureLeftTransform != null) {
			stretchTextureLeftTransform.renderer.enabled = false;
		}

		if (stretchTextureRight != null && stretchTextureRightTransform != null) {
			stretchTextureRightTransform.renderer.enabled = false;
		}
	}


	float oldMagnitude = 0;

	/// <summary>
	/// Places the sprite at the midpoint between the entry point and the Sperm's centre, turns it
	/// along that line and sets its x scale to half the gap over its width. From (0,0) to (6,8) the
	/// gap is 10 and the angle is 53.13 degrees, so with a width of 5 the scale is 1.
	/// </summary>
	void StretchSprite()
	{
		if (createdStretchSprite == null) {
			return;
		}

		Sperm sperm = getCashedSperm ();

		Vector2 firstPoint = new Vector2 (spermStartPosition.x, spermStartPosition.y);
		Vector2 secondPoint = new Vector2 (sperm.renderer.bounds.center.x, sperm.renderer.bounds.center.y);

		Vector2 difference = secondPoint - firstPoint;

		Vector2 finalPoint = new Vector2 (firstPoint.x + difference.x/2, firstPoint.y + difference.y/2);

		createdStretchSpriteTransform.position = finalPoint;
		float angle = Mathf.Atan2 (difference.y, difference.x) * Mathf.Rad2Deg;

		createdStretchSpriteTransform.rotation = Quaternion.Euler (0, 0, angle);

		float stretch = difference.magnitude / 2 / spriteInitialWidth;

		createdStretchSpriteTransform.localScale = new Vector3(stretch, 1, 1);
	}

	/// <summary>
	/// While touched, the span runs from the entry x at surface height to two units left of the
	/// Sperm. After release it is vertical at the exit x, from the surface up to the easing
	/// spermExitPosition. The left sprite sits at the span's midpoint on the surface, and the right
	/// sprite is one left-sprite width further right.
	/// </summary>
	void StretchSpriteLeftRight()
	{
		if (stretchTextureLeftTransform == null || stretchTextureRightTransform == null) {
			return;
		}

		Sperm sperm = getCashedSperm ();

		Vector2 firstPoint;

		if (itemTouched) {
			firstPoint = new Vector2 (spermStartPosition.x, poolSurfaceCoordinates.y);
		} 
		else
		{
			firstPoint = new Vector2 (spermXExitPoint, poolSurfaceCoordinates.y);
		}

		Vector2 secondPoint;

		if (itemTouched) {
			secondPoint = new Vector2 (sperm.transform.position.x - 2, sperm.transform.position.y);
		} 
		else
		{
			secondPoint = new Vector2 (spermXExitPoint , spermExitPosition);
		}
		Vector2 difference = secondPoint - firstPoint;

		Vector2 finalPoint = new Vector2 (firstPoint.x + difference.x/2, poolSurfaceCoordinates.y);

		stretchTextureLeftTransform.position = finalPoint;

		float leftSpriteWidth =  stretchTextureLeftTransform.renderer.bounds.size.x;

		stretchTextureRightTransform.position = finalPoint + new Vector2 (leftSpriteWidth, 0);

		float angle = Mathf.Atan2 (difference.y, difference.x) * Mathf.Rad2Deg;

		// The height gained over the sprite height, minus 0.1: a rise of 3 with height 2 gives
		// 1.4, so the right sprite's x scale stops at its 0.1 minimum.
		float stretch = difference.y / spriteInitialHeight;

		float modifier = 0.1f;

		stretch -= modifier;

		stretchTextureLeftTransform.localScale = new Vector3 (stretch, stretch, 1);
		stretchTextureRightTransform.localScale = new Vector3 (Mathf.Max(1 - stretch, 0.1f), stretch, 1);
		// Zero break limits make the ghost's joint give way under any load, so a stretch above 0.4
		// (a rise over 1 unit with height 2) tears the Sperm free.
		if (stretch > 0.4f && joint != null) {
			joint.breakForce = 0f;
			joint.breakTorque = 0;

		}
	}

	/// <summary>
	/// Toggling on a mismatch simply keeps inBoundsChange equal to whether the pond's sprite bounds
	/// overlap the Sperm's.
	/// </summary>
	void CheckInBounds ()
	{
		Sperm sperm = getCashedSperm ();
		
		bool inBounds = false;
		if (sperm != null) {
			SpriteRenderer spriteRenderer = this.gameObject.GetComponent<SpriteRenderer> ();
			if (spriteRenderer != null) {
				inBounds = spriteRenderer.bounds.Intersects (sperm.transform.renderer.bounds);
			}
		}
		
		if (inBoundsChange != inBounds) {
			inBoundsChange = !inBoundsChange;
		}
	}


	void DeactivateSperm()
	{
		affectedTransform.rigidbody2D.velocity = Vector2.zero;
		affectedTransform.rigidbody2D.angularVelocity = 0f;
		Sperm sperm = getCashedSperm ();
		sperm.AcceptsForces = false;
		sperm.OnForceThreasholdReached += CheckForceThreashold;
		// The entry point lies one full renderer height below the Sperm's pivot; both stretch
		// methods measure from it.
		spermStartPosition = new Vector2 (sperm.transform.position.x, sperm.transform.position.y - sperm.transform.renderer.bounds.extents.y * 2);

		forceThreasholdReached = false;
		ActivateSpriteRenderering ();

		if (OnStickyPoolEnteredEvent != null) {
			OnStickyPoolEnteredEvent();		
		}

		// DecreasePowerUnit is invoked by name, so renaming it stops the drain; CancelInvoke in
		// ReactivateSperm ends it.
		InvokeRepeating ("DecreasePowerUnit", 0f, decrementInterval);

		if(attachedGhost == null)
		{
			++ghostCount;
			// The ghost starts on the Sperm and cannot sink below one unit above the leftmost
			// sphere, which is the pond's top edge as built.
			attachedGhost = new FollowerTransform(sperm.transform, initialChildTransform.position.y + 1, m_CashedTransform);

		
			startPointPosition.x = initialChildTransform.position.x;
			startPointPosition.y = initialChildTransform.position.y;
			
			float distance = Mathf.Infinity;
			Transform internalGhostTransform = attachedGhost.getAttachedTransform();
			Transform itemToJoint = null;
			// Picks the closest chain sphere by squared distance to anchor the ghost.
			foreach(Transform t in transform)
			{
				if (t.name == InternalPoolCreationObjectName)
				{
					Vector3 difference = internalGhostTransform.position - t.position;
					float currentDistance = difference.sqrMagnitude;
					if(currentDistance < distance)
					{
						distance = currentDistance;
						itemToJoint = t;
					}
				}
			}

			if (itemToJoint != null) {
				// The joint sits on the ghost and gives way above breakingForce; the handler's
				// break event is wired to JointJustBroken.
				joint = internalGhostTransform.gameObject.AddComponent<FixedJoint>();
				messageHandler = internalGhostTransform.gameObject.AddComponent<JointBreakMessageHandler>();
				messageHandler.OnJointBreakEvent += JointJustBroken;
				if(joint != null)
				{
					joint.connectedBody = itemToJoint.rigidbody;
					joint.breakForce = breakingForce;
				}
			}

			sperm.setStickyPoolToHandle(this);
		}
	}

	/// <summary>
	/// Returns if the Sperm is left of or below the entry point. Otherwise it fills pathPointsList
	/// with 19 points, one for each i from 1 to 19, spaced a twentieth of the offset apart, so an x
	/// offset of 10 gives x steps of 0.5.
	/// </summary>
	void PushInOnePoint()
	{
		Sperm sperm = getCashedSperm ();
		Vector2 spermPosition = new Vector2(sperm.transform.position.x, sperm.transform.position.y);

		Vector2 distanceFromToMove = spermPosition - spermStartPosition;
		if(distanceFromToMove.x < 0 || distanceFromToMove.y < 0)
		{
			return;
		}

		float m = (sperm.transform.position.y - spermStartPosition.y) / (sperm.transform.position.x - spermStartPosition.x);

		float c = spermStartPosition.y - m * spermStartPosition.x;


		pathPointsList.Clear();
		
		float distanceY = distanceFromToMove.y;
		int segmentCount = 20;
		for (int i = 1; i < segmentCount; i++) {
			pathPointsList.Add(new Vector2(spermStartPosition.x + distanceFromToMove.x / segmentCount * i, distanceFromToMove.y / segmentCount * i ));
		}
		
		if (pathPointsList.Count < 4) {
			return;
		}
	}

	/// <summary>
	/// ReactivateSperm runs first while the ghost and cached Sperm still exist; clearing
	/// itemTouched lets Update shrink the stretch back.
	/// </summary>
	void JointJustBroken()
	{
		ReactivateSperm ();
		DeactivateSpriteRenderer ();
		jointsCreated = false;
		itemTouched = false;
		affectedTransform.rigidbody2D.velocity = Vector2.zero;
		affectedTransform.rigidbody2D.angularVelocity = 0f;
	}

	/// <summary>
	/// Only a force longer than 1 sets the flag; DeactivateSperm clears it on each capture.
	/// </summary>
	public void CheckForceThreashold(Vector2 forceThreashold)
	{
		if (forceThreashold.magnitude > 1f) {
			forceThreasholdReached = true;		
		} 

	}

	/// <summary>
	/// Undoes DeactivateSperm. It records where the Sperm left for the retraction animation, clears
	/// any pending push and destroys the ghost along with its joint.
	/// </summary>
	void ReactivateSperm()
	{
		Sperm sperm = getCashedSperm ();

		sperm.OnForceThreasholdReached -= CheckForceThreashold;

		sperm.AcceptsForces = true;
		spermExitPosition = sperm.transform.position.y;
		spermXExitPoint = sperm.transform.position.x;
		forceToApply = Vector2.zero;

		if (attachedGhost != null) {
			attachedGhost.destroyThings ();
			messageHandler.OnJointBreakEvent -= JointJustBroken;
			attachedGhost = null;
		}

		if (OnStickyPoolExitedEvent != null) {
			OnStickyPoolExitedEvent();		
		}

		// With no arguments, CancelInvoke stops every pending Invoke on this component, including
		// the energy drain.
		CancelInvoke ();
	}
	
	
	/// <summary>
	/// Only the first player contact counts until a joint break clears itemTouched.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		Transform transformOfObject = other.transform;
		if(transformOfObject.tag == GameConstants.PLAYER_OBJ_TAG)
		{
			if(!itemTouched)
			{
				itemTouched = true;
				PlayerManager.Instance.KillNotDestroy(Level.LosingReasonEnum.Acid_Pond_Hit);
			}
		}
	}

	void FixedUpdate()
	{
		if (attachedGhost != null) {
			attachedGhost.getAttachedTransform().rigidbody.AddForce(forceToApply, ForceMode.Impulse);
		}
	}


	/// <summary>
	/// The push is normalised, scaled by 100 times the frame time and divided by stickiness. Each
	/// component is capped at 20, and Abs makes the vertical part point up. At 60 fps, (0,-5)
	/// becomes about (0,-1.67), and with stickiness 2 that adds 0.83 upward. A zero force adds
	/// nothing.
	/// </summary>
	public void applyForcesToRigiBody(Vector2 force)
	{
		if (attachedGhost == null) {
			return;
		}
		force.Normalize ();
		force *= 100f * Time.deltaTime;
		forceToApply += new Vector3 (Mathf.Min (force.x / stickiness, 20), Mathf.Abs (Mathf.Min (force.y / stickiness, 20)), 0);
	}

	private void DecreasePowerUnit()
	{
			LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy (Level.LosingReasonEnum.Acid_Pond_Hit, acidDecrementPerSecond);
	}

	/// <summary>
	/// An invisible trigger sphere parented to the pond. Physics moves it and Update copies its
	/// position onto the followed transform. Its rigidbody has mass 0.5, no drag, no gravity and no
	/// rotation.
	/// </summary>
	private class FollowerTransform
	{
		GameObject follower = null;
		Transform toFollowTransform = null;
		float minYDistance = -Mathf.Infinity;
		Transform parentTransform = null;
		
		public FollowerTransform(Transform toFollowTransform, float minYDistance, Transform parent)
		{
			this.toFollowTransform = toFollowTransform;
			this.minYDistance = minYDistance;
			this.parentTransform = parent;
			follower = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			follower.renderer.enabled = false;
			follower.gameObject.AddComponent<Rigidbody>();
			follower.name = StickyPool.GhostTransformName;
			
			if(follower.rigidbody != null)
			{
				
				follower.collider.isTrigger = true;
				
				follower.rigidbody.mass = 0.5f;
				follower.rigidbody.drag = 0f;
				follower.rigidbody.angularDrag = 0f;
				follower.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
				follower.rigidbody.useGravity = false;
				
				follower.transform.parent = parentTransform;
			}
			follower.transform.position = new Vector3(toFollowTransform.position.x, toFollowTransform.position.y - 10f, toFollowTransform.position.z);
			// This second assignment wins, so the ghost starts exactly on the followed transform.
			follower.transform.position = toFollowTransform.position;
		}
		
		public void Update(float deltaTime)
		{
			if (toFollowTransform != null && follower != null) {
				
				// Raises the ghost to minYDistance and resets its z to 0 before copying its
				// position, so the held object cannot be pushed below the floor.
				if(follower.transform.position.y <= minYDistance)
				{
					follower.transform.position = new Vector3(follower.transform.position.x, minYDistance, 0);
				}
				toFollowTransform.position = follower.transform.position;
			}
		}
		
		/// <summary>
		/// Destroying the GameObject also removes the joint and message handler added to it.
		/// </summary>
		public void destroyThings()
		{
			Destroy(follower);
		}
		
		public Transform getAttachedTransform()
		{
			return follower.transform;
		}
	}
}
