/*
 * Drives the player's swimmer: finger gestures and the Space key become Rigidbody2D velocity
 * changes capped by maxVelocity, and level energy drains in proportion to how long a finger is
 * down. FixedUpdate turns the sprite to face its velocity. When control is taken away, FixedUpdate
 * either spins a dead swimmer until it falls below the view or pushes a live one forward until it
 * is no longer rendered. Turbo mode triples energy drain and raises the x cap by half; it starts
 * from a touch in a square near the screen origin or, with turbo option 1, from a fast horizontal
 * swipe. Event handlers are added in Awake and OnEnable and removed in OnDestroy and OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sperm : MonoBehaviour {
  // Core Physics-based Movement
  // Character Control

  // Vars for acceleration
  private const float accelerationX = 5.0f;
  private const float accelerationY = 2.0f;

  /// <summary>
  /// Side, in screen pixels, of the square where a touch starts turbo. Awake sets it to 0.35 of the
  /// screen height, so a 1080-pixel-high screen gives 378.
  /// </summary>
  public float maxIgnoreXY = 0;
  /// <summary>
  /// Z rotation in degrees from the previous FixedUpdate, used as the start point for each rotation
  /// lerp.
  /// </summary>
  private float oldAngle;
  private float angle;
  private InGameUI ui;
  private Animator animator;
  private Transform trail;
  /// <summary>
  /// For each finger, the elapsed time already charged as energy, so each gesture callback charges
  /// only the time added since the last one.
  /// </summary>
  private float[] stationaryTime;

  public bool tempDisableVLimits = false;
  /// <summary>
  /// When true, FixedUpdate runs only the dead-spin or forward-drift path, and running out of
  /// energy no longer kills the player.
  /// </summary>
  public bool ControlTakenFromPlayer = false;

  private Vector2 prevFingerPos;
  private Rigidbody2D r_CashedRigidBody;
  /// <summary>
  /// Screen DPI, used to turn vertical finger travel in pixels into a velocity change.
  /// </summary>
  private float pixelsInOneInch = 0;
  public bool checkHintTime = false;

  private bool spacePressed;
  private float startSpaceKeyTime;
  private bool deadSperm = false;
  private float deathAngle;
  private bool destroyedSperm = false;
  private bool spermDisabled = false;

  private StickyPool poolToDealWith;

  public delegate void ForceThreasholdReached(Vector2 forceThreasholdMagnitude);
  public event ForceThreasholdReached OnForceThreasholdReached;

  /// <summary>
  /// The setter is ignored once deadSperm is true, so gravity keeps its value from the moment of
  /// death.
  /// </summary>
  public float GravityScale {
    get {
      return transform.rigidbody2D.gravityScale;
    }
    set {
      if (deadSperm == false) {
        transform.rigidbody2D.gravityScale = value;
      }
    }
  }

  private bool grounded = false;
  /// <summary>
  /// Guards EnableTurboMode and DisableTurboMode, so their multipliers are applied once per switch
  /// and not stacked.
  /// </summary>
  private bool inTurboMode = false;

  // unityOptions
  public Vector2 initialSpeed = new Vector2(1.0f, 0.0f);
  public float swipeForce = 250.0f;
  private float turboButtonPercentage = 0.35f;

  // private
  private Vector2 estimatedAppliedForce = Vector2.zero;
  private Vector2 forceDampingValues = Vector2.zero;
  private bool canAcceptForces = true;
  private Vector2 oldForce = Vector2.zero;
  [HideInInspector]
  public UISprite TurboButtonSprite;

  /// <summary>
  /// Only z is read here, as the gravity scale restored by Awake and ReapplyPinchValues.
  /// </summary>
  public static Vector3 pinchForceValues = new Vector3(4, 14, 14);

  /// <summary>
  /// When true, ApplyForces divides the x component of each force by xVelocityDrag before applying
  /// it.
  /// </summary>
  private bool dragXVelocity = true;
  public float xVelocityDrag = 3.0f;

  public bool AcceptsForces {
    get { return canAcceptForces; }
    set { canAcceptForces = value; }
  }

  public bool DragXVelocity {
    get { return dragXVelocity; }
    set { dragXVelocity = value; }
  }

  public float XVelocityDrag {
    get { return xVelocityDrag; }
    set { xVelocityDrag = value; }
  }
  private Vector2 f = new Vector2(0, 0);

  /// <summary>
  /// Velocity caps: x is a ceiling for the x target, and y is a symmetric bound of plus or minus
  /// this value. Turbo multiplies x by 1.5.
  /// </summary>
  public Vector2 maxVelocity = new Vector2(6, 10);
  /// <summary>
  /// Energy units charged per second of finger contact. Turbo triples it.
  /// </summary>
  public float unitsForPinch = 1f;
  public float unitsForPools = 5.0f;
  public float unitsForSugar = 1.0f;
  /// <summary>
  /// SmoothDamp time factor for x in the move handler. Turbo sets it to accelerationX / 3, which
  /// shortens the smoothing time so x reaches its target faster.
  /// </summary>
  private float accelerationXTurboMode = 5.0f;
  private float timeToHideHint = 2.0f;
  /// <summary>
  /// Change in requested force, by magnitude, above which ApplyForces raises
  /// OnForceThreasholdReached.
  /// </summary>
  private float forceBoastValue = 5.0f;
  /// <summary>
  /// Speed in units per second of the forward drift used once control is taken away.
  /// </summary>
  private float OutOfControlSpeed = 5.0f;
  private bool beingAttacked = false;

  /// <summary>
  /// OnEnable runs right after Awake and calls EnablePinchEvents, which sets gravity to 0. The
  /// gravity set here therefore lasts only until then, or until ReapplyPinchValues sets it again.
  /// </summary>
  void Awake() {
    LevelManager.Instance.CurrentLevel.OnSavePointLoaded += applySavePointDetails;
    trail = transform.Find("trail");
    trail.renderer.enabled = false;
    LevelManager.Instance.CurrentLevel.Energy.OnEnrgyFinishedEvent += HandleEnrgyFinished;
    SugarController.Instance.OnSugarCountChangeEffectEvent += HandleSugarCountChanged;
    GravityScale = pinchForceValues.z;

    animator = GetComponent<Animator>();
    r_CashedRigidBody = rigidbody2D;
    // A nonzero xForceValue is taken as the sign that settings values exist, and those values then
    // replace the gravity, drag and caps.
    if (SettingsAppliedValues.xForceValue != 0) {
      GravityScale = SettingsAppliedValues.gravityValue;
      XVelocityDrag = SettingsAppliedValues.dragValue;
      maxVelocity.x = SettingsAppliedValues.maxXVelocity;
      maxVelocity.y = SettingsAppliedValues.maxYVelocity;
    }

    // Screen.dpi can be 0 when the device does not report it. Any value under 50 falls back to
    // half the screen height, so an 800-pixel-high screen gives 400.
    pixelsInOneInch = Screen.dpi;
    if (pixelsInOneInch < 50) {
      pixelsInOneInch = Screen.height / 2f;
    }
    maxIgnoreXY = turboButtonPercentage * Screen.height;
    // Holds one elapsed-time counter per finger index, for up to ten fingers. The Space key uses
    // index 1.
    stationaryTime = new float[10];
  }

  /// <summary>
  /// Restores gravity and both velocity caps, without applying any turbo factor.
  /// </summary>
  public void ReapplyPinchValues() {
    GravityScale = pinchForceValues.z;
    maxVelocity.x = SettingsAppliedValues.maxXVelocity;
    maxVelocity.y = SettingsAppliedValues.maxYVelocity;
  }

  public void HandleEnrgyFinished() {
    if (ControlTakenFromPlayer != true) {
      PlayerManager.Instance.KillNotDestroy(Level.LosingReasonEnum.Energy_Drain);
    }
  }

  /// <summary>
  /// Calls both end handlers for finger 0 first, so turbo held by that finger ends and the swim
  /// animation and sound stop before the handlers are removed. Removing a new delegate instance
  /// works because C# delegates compare equal by target and method.
  /// </summary>
  public void DisablePinchEvents() {
    HandleOnGizmoStationaryEnd(0, Vector2.zero, 0);
    HandleOnGizmoMoveEnd(0, Vector2.zero, 0);
    FingerGestures.OnFingerStationaryBegin -= new FingerGestures.FingerStationaryBeginEventHandler(HandleOnGizmoStationaryBegin);
    FingerGestures.OnFingerStationary -= new FingerGestures.FingerStationaryEventHandler(HandleOnGizmoStationary);
    FingerGestures.OnFingerStationaryEnd -= new FingerGestures.FingerStationaryEndEventHandler(HandleOnGizmoStationaryEnd);

    FingerGestures.OnFingerMoveBegin -= new FingerGestures.FingerStationaryBeginEventHandler(HandleOnGizmoMoveBegin);
    FingerGestures.OnFingerMove -= new FingerGestures.FingerStationaryEventHandler(HandleOnGizmoMove);
    FingerGestures.OnFingerMoveEnd -= new FingerGestures.FingerStationaryEndEventHandler(HandleOnGizmoMoveEnd);
  }

  /// <summary>
  /// Gives energy for collected sugar. For example, an increment of 2 with unitsForSugar 1.0 raises
  /// energy by 2 units.
  /// </summary>
  public void HandleSugarCountChanged(int newValue, int incrementalValue) {
    LevelManager.Instance.CurrentLevel.Energy.raiseUnitsBy(incrementalValue * unitsForSugar);
  }

  /// <summary>
  /// The rotation uses oldAngle, which is 0 unless ApplyInitialVelocity ran first. The blink
  /// coroutine loops for as long as this object runs coroutines.
  /// </summary>
  private void Start() {
    ui = Camera.main.GetComponent<InGameUI>();
    transform.localEulerAngles = Vector3.forward * oldAngle;

    StartCoroutine(blink());
  }

  public void ApplyInitialVelocity() {
    rigidbody2D.velocity = initialSpeed;
    oldAngle = getVelocityAngle();
  }

  /// <summary>
  /// Space acts as finger 1 held at (1, 1). That point lies inside the turbo square whenever 35% of
  /// the screen height is above 1, so holding Space also turns turbo on.
  /// </summary>
  void Update() {
    if (Input.GetKeyDown(KeyCode.Space)) {
      spacePressed = true;
      startSpaceKeyTime = Time.time;
      HandleOnGizmoStationaryBegin(1, Vector2.one);
    }
    if (Input.GetKeyUp(KeyCode.Space)) {
      spacePressed = false;
      HandleOnGizmoStationaryEnd(1, Vector2.one, Time.time - startSpaceKeyTime);
    }
    if (spacePressed) {
      // Passes the total time since the key went down on every frame; the stationary handler
      // charges only the increase since the last call.
      HandleOnGizmoStationary(1, Vector2.one, Time.time - startSpaceKeyTime);
    }
  }
  public bool DeadSperm {
    get {
      return deadSperm;
    }
    set {
      deadSperm = value;
    }
  }
  public void ChangeTransitionToDeath() {
    AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.PLAYER_DIE_POPUP);
    animator.SetTrigger("death");
  }
  /// <summary>
  /// Order within each step: the hint countdown, then the out-of-control paths, then orientation,
  /// then force damping and the racer check. Only the forward-drift path returns early.
  /// </summary>
  private void FixedUpdate() {
    // Counts down about 2 seconds and then hides the "hint_sperm" child. If that child is missing,
    // the check repeats on every step.
    if (checkHintTime) {
      timeToHideHint -= Time.deltaTime;
      if (timeToHideHint < 0) {
        Transform hintSperm = transform.FindChild("hint_sperm");
        if (hintSperm != null) {
          hintSperm.renderer.enabled = false;
          checkHintTime = false;
        }
      }
    }

    if (ControlTakenFromPlayer) {
      if (deadSperm) {
        CameraFollow camFollowScript = Camera.main.gameObject.GetComponent<CameraFollow>();
        if (camFollowScript != null) {
          camFollowScript.ActivateFollow = false;
        }

        // Spins the dead swimmer at 100 degrees per second.
        deathAngle += 100.0f * Time.deltaTime;
        transform.localEulerAngles = Vector3.forward * deathAngle;

        Vector3 tranformationInViewPort = Camera.main.WorldToViewportPoint(transform.position);
        // A viewport y below 0 means the swimmer is under the bottom edge of the camera.
        // destroyedSperm makes KillByAcid run only once.
        if (tranformationInViewPort.y < 0f && !destroyedSperm) {
          KillByAcid();
          destroyedSperm = true;
          deathAngle = 0f;
        }
      } else {
        MoveForwardOnly();
        if (!renderer.isVisible) {
          Destroy(gameObject);
        }
        return;
      }

    }
    // Above 0.7 units per second in x, rotation is locked and eased toward the velocity heading.
    // For example, a velocity of (1, 1) gives 45°; from 0° with deltaTime 0.02, the lerp factor
    // 0.2 gives 9°. Between 0 and 0.1 in x, a tilted body (between 10° and 350°) eases back to
    // level. In every other case, physics is free to rotate the body.
    if (rigidbody2D.velocity.x > 0.7f) {
      rigidbody2D.fixedAngle = true;
      angle = getVelocityAngle();
      angle = Mathf.LerpAngle(oldAngle, angle, Time.deltaTime * 10);
      if (angle < 0)
        angle = 360 + angle;
      transform.localEulerAngles = Vector3.forward * angle;
    } else {
      if (rigidbody2D.velocity.x > 0) {
        if ((rigidbody2D.velocity.x < 0.1) && (oldAngle < 350) && (oldAngle > 10)) {
          rigidbody2D.fixedAngle = true;
          angle = Mathf.LerpAngle(oldAngle, 0, Time.deltaTime);
          transform.localEulerAngles = Vector3.forward * angle;
        } else {
          rigidbody2D.fixedAngle = false;
        }
      } else {
        rigidbody2D.fixedAngle = false;
      }
    }
    oldAngle = transform.localEulerAngles.z;


    DampEstimatedForces();
    // Time.frameCount counts rendered frames. In a matching frame, every fixed step repeats this
    // check, and frames with no fixed step skip it. Visible racers whose x is behind the player's
    // are asked to attack it.
    if (Time.frameCount % 10 == 0) {
      List<Transform> registeredRacers = LevelManager.Instance.QueryVisibleRacers();
      Transform racerTransform = null;
      for (int i = 0; i < registeredRacers.Count; i++) {
        racerTransform = registeredRacers[i];
        if (racerTransform.position.x < transform.position.x) {
          racerTransform.GetComponent<MoveableEntity>().attackMe(transform);
        }

      }
    }
  }
  /// <summary>
  /// Shows the level-lost menu, and destroys the player after one second of scaled time.
  /// </summary>
  public void KillByAcid() {
    StartCoroutine(LevelManager.Instance.Menus.ShowLevelLostMenu());
    StartCoroutine(DestroyThisDelayed());
  }

  IEnumerator DestroyThisDelayed() {
    yield return new WaitForSeconds(1);
    PlayerManager.Instance.destroyPlayer();
  }

  /// <summary>
  /// Vector2.Angle is unsigned (0–180), so a downward velocity, which gives a positive cross z of
  /// -velocity.y, is mapped to 360 − angle. For example, (1, −1) gives 45°, which becomes 315°.
  /// </summary>
  float getVelocityAngle() {
    float angle = Vector2.Angle(r_CashedRigidBody.velocity, Vector2.right);
    if (Vector3.Cross(r_CashedRigidBody.velocity, Vector2.right).z > 0) {
      angle = 360 - angle;
    }
    return angle;
  }


  private void OnEnable() {
    EnablePinchEvents();
  }

  /// <summary>
  /// Setting spermDisabled first stops stopMovementAnimation, reached through DisablePinchEvents,
  /// from playing the idle sound.
  /// </summary>
  private void OnDisable() {
    spermDisabled = true;
    DisablePinchEvents();
  }
  /// <summary>
  /// Gravity is 0 while gestures are handled. Calling this twice without DisablePinchEvents in
  /// between adds each handler twice.
  /// </summary>
  public void EnablePinchEvents() {
    GravityScale = 0;
    FingerGestures.OnFingerStationaryBegin += new FingerGestures.FingerStationaryBeginEventHandler(HandleOnGizmoStationaryBegin);
    FingerGestures.OnFingerStationary += new FingerGestures.FingerStationaryEventHandler(HandleOnGizmoStationary);
    FingerGestures.OnFingerStationaryEnd += new FingerGestures.FingerStationaryEndEventHandler(HandleOnGizmoStationaryEnd);

    FingerGestures.OnFingerMoveBegin += new FingerGestures.FingerStationaryBeginEventHandler(HandleOnGizmoMoveBegin);
    FingerGestures.OnFingerMove += new FingerGestures.FingerStationaryEventHandler(HandleOnGizmoMove);
    FingerGestures.OnFingerMoveEnd += new FingerGestures.FingerStationaryEndEventHandler(HandleOnGizmoMoveEnd);
  }

  /// <summary>
  /// Stores the pool that receives forces while forces are not accepted, and charges unitsForPools
  /// energy as an acid-pond hit.
  /// </summary>
  public void setStickyPoolToHandle(StickyPool pool) {
    poolToDealWith = pool;
    LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(Level.LosingReasonEnum.Acid_Pond_Hit, unitsForPools);
  }

  /// <summary>
  /// deltaForce compares the raw request against the previous raw request, before drag. For
  /// example, moving from (0, 0) to (30, 4) gives a magnitude of about 30.3, which is above 5 and
  /// raises the event; with drag 3, the force applied is (10, 4).
  /// </summary>
  void ApplyForces(float xForce, float yForce) {
    var force = new Vector2(xForce, yForce);
    var deltaForce = force - oldForce;
    if (dragXVelocity) {
      force.x = force.x / xVelocityDrag;
      force.y = yForce;
    }
    if (canAcceptForces) {
      r_CashedRigidBody.AddForce(force);
    } else {
      // While forces are not accepted, they are routed to the sticky pool, which must have been
      // set through setStickyPoolToHandle first.
      poolToDealWith.applyForcesToRigiBody(force);
    }
    if (deltaForce.magnitude > forceBoastValue) {
      if (OnForceThreasholdReached != null) {
        OnForceThreasholdReached(deltaForce);
      }
    }
    oldForce.x = xForce;
    oldForce.y = yForce;
  }

  /// <summary>
  /// Each component drops by a tenth of its damping value, and becomes 0 when the floor of the
  /// result is not positive. With damping 10, an estimate of 3.0 becomes 2.0, while 1.5 would leave
  /// 0.5 and becomes 0. Negative estimates also become 0.
  /// </summary>
  void DampEstimatedForces() {
    var newEstimatedX = 0.0f;
    var newEstimatedY = 0.0f;

    if (Mathf.Floor(estimatedAppliedForce.x - (forceDampingValues.x / 10.0f)) > 0)
      newEstimatedX = estimatedAppliedForce.x - (forceDampingValues.x / 10.0f);

    if (Mathf.Floor(estimatedAppliedForce.y - (forceDampingValues.y / 10.0f)) > 0)
      newEstimatedY = estimatedAppliedForce.y - (forceDampingValues.y / 10.0f);

    estimatedAppliedForce = new Vector2(newEstimatedX, newEstimatedY);
  }

  void AddEstimatedForces(float x, float y) {
    estimatedAppliedForce = new Vector2(estimatedAppliedForce.x + x, estimatedAppliedForce.y + y);
  }

  public Vector2 GetEstimatedForces() {
    return estimatedAppliedForce;
  }

  /// <summary>
  /// Deregisters from the race and removes the handlers added in Awake.
  /// </summary>
  void OnDestroy() {
    if (transform != null) {
      RaceManager.Instance.DeRegisterRacer(transform);
    }
    LevelManager.Instance.CurrentLevel.OnSavePointLoaded -= applySavePointDetails;
    LevelManager.Instance.CurrentLevel.Energy.OnEnrgyFinishedEvent -= HandleEnrgyFinished;
    SugarController.Instance.OnSugarCountChangeEffectEvent -= HandleSugarCountChanged;
  }
  /// <summary>
  /// A delayed load makes the body kinematic first, so physics cannot move it before
  /// applySavePointDetailsDelayed places it after 0.1 s and turns physics back on.
  /// </summary>
  public void applySavePointDetails(SavePointModel pointModel, bool delayed) {
    if (transform != null && !delayed) {
      transform.position = new Vector3(pointModel.position.X, pointModel.position.Y, 0);
    } else if (transform != null && delayed) {
      r_CashedRigidBody.isKinematic = true;
      StartCoroutine(applySavePointDetailsDelayed(pointModel));
    }
  }

  public void ActivatePhysics() {
    r_CashedRigidBody.isKinematic = false;
  }

  public void DeactivatePhysics() {
    r_CashedRigidBody.isKinematic = true;
  }

  IEnumerator applySavePointDetailsDelayed(SavePointModel pointModel) {
    yield return new WaitForSeconds(0.1f);
    transform.position = new Vector3(pointModel.position.X, pointModel.position.Y, 0);
    ActivatePhysics();
    LevelManager.Instance.CurrentLevel.ReApplyCameraMinMax();
  }

  public void ZeroVelocities() {
    f = Vector2.zero;
    r_CashedRigidBody.velocity = Vector2.zero;
  }

  /// <summary>
  /// Moves the transform directly at OutOfControlSpeed, bypassing the rigidbody.
  /// </summary>
  public void MoveForwardOnly() {
    transform.position = new Vector3(transform.position.x + OutOfControlSpeed * Time.deltaTime, transform.position.y, transform.position.z);
  }

  /// <summary>
  /// Fires the blink trigger at random intervals of 1 to 3 seconds, forever.
  /// </summary>
  IEnumerator blink() {
    while (true) {
      yield return new WaitForSeconds(Random.Range(1f, 3.0f));
      animator.SetTrigger("blink");
    }
  }

  public void FlipVertically() {
    transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
  }


  /// <summary>
  /// Horizontal swipe speed in pixels per second, used by turbo option 1.
  /// </summary>
  private float velocityThreshold = 50;
  /// <summary>
  /// −1 means no finger holds turbo. Only the finger stored here ends turbo when it lifts.
  /// </summary>
  int turboFingerIndex = -1;
  /// <summary>
  /// fingerIndex must be below 10 to fit stationaryTime. Resetting its charged time starts energy
  /// accounting for this contact.
  /// </summary>
  void HandleOnGizmoStationaryBegin(int fingerIndex, Vector2 fingerPos) {
    if (fingerPos.x < maxIgnoreXY && fingerPos.y < maxIgnoreXY) {
      EnableTurboMode();
      turboFingerIndex = fingerIndex;
    }

    stationaryTime[fingerIndex] = 0.0f;
    startMovementAnimation();
  }

  /// <summary>
  /// The x target is the current x velocity plus 10 times the x of the unit velocity, and is
  /// floored at 1. For example, a velocity of (3, 4) normalizes to (0.6, 0.8), giving an x target
  /// of 9; with a cap of 6, x is damped toward 6. A target below 1 sets x straight to 1. The y
  /// target, 4 + 0.8 = 4.8, lies inside plus or minus 10. Energy is charged only for time since the
  /// last charge: elapsed 1.2 against 1.0 charged, at 1 unit per second, costs 0.2.
  /// </summary>
  void HandleOnGizmoStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
    if (Time.timeScale > 0) {
      // Reset on every call, so SmoothDamp's velocity reference does not carry over between calls.
      var deltaX = 0.5f;
      var deltaY = 0.5f;
      var normalizedVelocity = r_CashedRigidBody.velocity.normalized;
      var xVel = r_CashedRigidBody.velocity.x + normalizedVelocity.x * 10;
      if (xVel < 1) {
        xVel = 1.0f;
      } else if (xVel > maxVelocity.x) {
        xVel = Mathf.SmoothDamp(r_CashedRigidBody.velocity.x, maxVelocity.x, ref deltaX, Time.deltaTime * accelerationX);
      } else {
        xVel = Mathf.SmoothDamp(r_CashedRigidBody.velocity.x, xVel, ref deltaX, Time.deltaTime * accelerationX);
      }

      var yVel = r_CashedRigidBody.velocity.y + normalizedVelocity.y;
      if (yVel < -maxVelocity.y) {
        yVel = -maxVelocity.y;
      } else if (yVel > maxVelocity.y) {
        yVel = maxVelocity.y;
      }
      yVel = Mathf.SmoothDamp(r_CashedRigidBody.velocity.y, yVel, ref deltaY, Time.deltaTime * 2);
      r_CashedRigidBody.velocity = new Vector2(xVel, yVel);
      var deltaTime = (elapsedTime - stationaryTime[fingerIndex]);
      LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(Level.LosingReasonEnum.Energy_Drain, deltaTime * unitsForPinch);

      stationaryTime[fingerIndex] += deltaTime;
    }
  }

  /// <summary>
  /// The swim animation and sound stop whichever finger ends, but turbo ends only for the finger
  /// that started it.
  /// </summary>
  void HandleOnGizmoStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
    if (fingerIndex == turboFingerIndex) {
      DisableTurboMode();
      turboFingerIndex = -1;
    }

    stopMovementAnimation();
  }

  /// <summary>
  /// Storing the start position makes the first move measure finger travel from the touch point.
  /// </summary>
  void HandleOnGizmoMoveBegin(int fingerIndex, Vector2 fingerPos) {
    if (fingerPos.x < maxIgnoreXY && fingerPos.y < maxIgnoreXY) {
      EnableTurboMode();
      turboFingerIndex = fingerIndex;
    }
    startMovementAnimation();
    prevFingerPos = fingerPos;
    stationaryTime[fingerIndex] = 0.0f;
  }

  /// <summary>
  /// Same x rule as the stationary handler, except that uncapped targets use the turbo-dependent
  /// smoothing. The y target adds vertical finger travel scaled by 40 per inch: 20 pixels up at 160
  /// DPI adds 5. prevFingerPos updates even while paused.
  /// </summary>
  void HandleOnGizmoMove(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
    if (Time.timeScale > 0) {
      if (SettingsAppliedValues.turboOption == 1) {
        // With turbo option 1, a horizontal swipe faster than 50 pixels per second turns turbo on,
        // and a slower one turns it off; the speed is this frame's travel over this frame's time.
        float swipeVelocity = ((fingerPos.x - prevFingerPos.x) / Time.deltaTime);
        if (inTurboMode == true) {
          if (swipeVelocity <= velocityThreshold) {
            DisableTurboMode();
          }
        } else {
          if (swipeVelocity > velocityThreshold) {
            EnableTurboMode();
            turboFingerIndex = fingerIndex;
          }
        }
      }
      var deltaX = 0.5f;
      var deltaY = 0.5f;
      var normalizedVelocity = r_CashedRigidBody.velocity.normalized;
      var xVel = r_CashedRigidBody.velocity.x + normalizedVelocity.x * 10;
      if (xVel < 1) {
        xVel = 1.0f;
      } else if (xVel > maxVelocity.x) {
        xVel = Mathf.SmoothDamp(r_CashedRigidBody.velocity.x, maxVelocity.x, ref deltaX, Time.deltaTime * accelerationX);
      } else {
        xVel = Mathf.SmoothDamp(r_CashedRigidBody.velocity.x, xVel, ref deltaX, Time.deltaTime * accelerationXTurboMode);
      }

      var yVel = r_CashedRigidBody.velocity.y + ((fingerPos.y - prevFingerPos.y) * 40 / pixelsInOneInch);
      if (yVel < -maxVelocity.y) {
        yVel = -maxVelocity.y;
      } else if (yVel > maxVelocity.y) {
        yVel = maxVelocity.y;
      }
      yVel = Mathf.SmoothDamp(r_CashedRigidBody.velocity.y, yVel, ref deltaY, Time.deltaTime * 2);
      r_CashedRigidBody.velocity = new Vector2(xVel, yVel);

      var deltaTime = (elapsedTime - stationaryTime[fingerIndex]);
      LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(Level.LosingReasonEnum.Energy_Drain, deltaTime * unitsForPinch);

      stationaryTime[fingerIndex] += deltaTime;
    }
    prevFingerPos = fingerPos;
  }

  void HandleOnGizmoMoveEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
    if (fingerIndex == turboFingerIndex) {
      DisableTurboMode();
      turboFingerIndex = -1;
    }
    stopMovementAnimation();

  }

  /// <summary>
  /// The sound is chosen once per gesture start. A positive "herbes" value takes precedence, then
  /// turbo, then normal speed.
  /// </summary>
  void startMovementAnimation() {
    animator.SetBool("tap", true);
    trail.renderer.enabled = true;
    int herbe = animator.GetInteger("herbes");
    if (herbe > 0) {
      AudioManager.HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE.SICK);
    } else if (inTurboMode) {
      AudioManager.HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE.FAST);
    } else {
      AudioManager.HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE.NORMAL);
    }
  }

  void stopMovementAnimation() {
    animator.SetBool("tap", false);
    trail.renderer.enabled = false;
    AudioManager.HandleSwimSounds(GameConstants.PLAYER_SWIM_STATE.NONE);
    if (spermDisabled == false) {
      AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.SPERM_IDEL);
    }

  }

  /// <summary>
  /// For example, a cap of 6 becomes 9, a drain of 1 becomes 3, and the smoothing factor becomes
  /// 5/3. DisableTurboMode divides these back.
  /// </summary>
  public void EnableTurboMode() {
    if (inTurboMode) return;
    if (TurboButtonSprite != null) {
      TurboButtonSprite.spriteName = "TurboBtnPressed";
    }
    inTurboMode = true;
    unitsForPinch = unitsForPinch * 3.0f;
    maxVelocity.x = maxVelocity.x * 1.5f;
    accelerationXTurboMode = accelerationX / 3;
  }
  public void DisableTurboMode() {
    if (!inTurboMode) return;
    if (TurboButtonSprite != null) {
      TurboButtonSprite.spriteName = "TurboBtn";
    }
    inTurboMode = false;
    unitsForPinch = unitsForPinch / 3.0f;
    maxVelocity.x = maxVelocity.x / 1.5f;
    accelerationXTurboMode = accelerationX;
  }

  /// <summary>
  /// Unless beingAttacked is set, an NPC contact pushes the NPC away with a force of 200 along the
  /// line between centres and pushes the player the opposite way.
  /// </summary>
  void OnCollisionEnter2D(Collision2D coll) {
    if (coll.gameObject.CompareTag(GameConstants.NPC_OBJ_TAG) && !beingAttacked) {
      Vector2 direction = coll.transform.position - transform.position;
      direction.Normalize();
      coll.rigidbody.AddForce(direction * 200);
      rigidbody2D.AddForce(direction * -200);
      beingAttacked = false;
    }
    if (coll.gameObject.CompareTag(GameConstants.COLLIDABLE_ENV)) {
      AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.SPERM_IMPACT);
    }
  }
  void youAreBeingAttacked(bool state) {
    beingAttacked = state;
  }
  /// <summary>
  /// On every physics step of contact, adds a force along the first contact's unit normal.
  /// </summary>
  void OnCollisionStay2D(Collision2D coll) {
    var normal = coll.contacts[0].normal;

    r_CashedRigidBody.AddForce(normal);
  }

  public void ShowAcidHurtAnimation() {
    animator.SetTrigger("touchacid");
  }
}
