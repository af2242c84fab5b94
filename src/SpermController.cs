/*
 * Drives a 3D rigidbody swimmer from the right-arrow key. Update records whether the key is held,
 * and FixedUpdate turns that into forward impulses and a tilt toward an up or down angle. Speed
 * starts four times larger for a boost phase that MoveConstantly ends after boostTime seconds.
 * Restart returns the body to its start pose and re-arms the boost.
 */
using UnityEngine;

public class SpermController : MonoBehaviour {

    private Camera mainCamera;
    public Transform Sperm;
    public float speed = 10.0f;
    public float dampTime = 0.15f;
    public float cameraDeltaX = 0.1f;
    public float cameraDeltaY = 0.5f;

    /// <summary>
    /// Set on key down and cleared on key up in Update, then read on each physics step.
    /// </summary>
    private bool MovingRight = false;

    private Vector3 cameraAttributes = new Vector3();

    private Vector3 velocity = Vector3.zero;

    private float maxY = 100.0f, minY = -2.0f;
    private bool firstBoost = true;
    private float boostTime = 2.0f , boostTimeSpent = 0.0f;                        

    private float upAngle = 45f;
    private float downAngle = -45;

    private float clampAngle = 10;
    private float timeToImpulse = 0.5f;
	// Use this for initialization
	void Awake () {
        this.mainCamera = Camera.main;
        this.Sperm = transform;
        this.maxY = Screen.height;
        this.firstBoost = true;
        // Quadrupled for the boost phase, so 10 becomes 40; MoveConstantly divides it back by 4
        // when the boost ends.
        this.speed = this.speed * 4;
        // Interpolation smooths the rendered position between physics steps, because the body only
        // moves in FixedUpdate.
        this.Sperm.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
	}
    void Start()
    {
        
    }
    void FixedUpdate()
    {
        Vector3 currentVelocity = this.Sperm.rigidbody.velocity;
            // While the boost flag is set, no force or tilt is applied here.
            if (!firstBoost)
            {
                if (MovingRight)
                {
                    // Thrust is added only while vertical velocity is below 10, so impulses stop
                    // once the body climbs that fast.
                    if (currentVelocity.y < 10.0f)
                    {
                            timeToImpulse = 0.5f;
                            Vector3 imp =  this.Sperm.transform.right * 1.0f ;
                            this.Sperm.rigidbody.AddForce(imp, ForceMode.Impulse);
                            ResumeSpermAnimation();
                    }
                    Quaternion rotation = Quaternion.identity;
                    rotation.eulerAngles = new Vector3(0.0f, 0.0f, clampAngle);
                    // Each step Slerp covers a fraction of 4 × step time of the remaining angle.
                    // With a 0.02 s step that is 8%, so the tilt eases toward +10° rather than
                    // snapping.
                    this.Sperm.rigidbody.MoveRotation(Quaternion.Slerp(this.Sperm.rigidbody.rotation, rotation, 4 * Time.deltaTime));

                }
                else
                {
                    Quaternion rotation = Quaternion.identity;
                    // With no input the body noses down toward −20° (twice clampAngle) and still
                    // gets a forward impulse every step.
                    rotation.eulerAngles = new Vector3(0.0f, 0.0f, -2.0f * clampAngle);
                    Quaternion newRotation = Quaternion.Slerp(this.Sperm.rigidbody.rotation, rotation, 4 * Time.deltaTime);
                    this.Sperm.rigidbody.MoveRotation(newRotation);
                    Vector3 imp = this.Sperm.transform.right * 1.0f;
                    this.Sperm.rigidbody.AddForce(imp, ForceMode.Impulse);
                }
            }
        MoveConstantly();
    }

	void Update () 
    {
        Debug.DrawRay(Sperm.transform.position, Sperm.transform.right.normalized, Color.yellow);// EDitor only
        // After game over the key flags stop changing, so MovingRight keeps its last value.
        if (LevelManager.Instance.IsGameOver())
            return;
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MovingRight = true;
            
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            MovingRight = false;
            pauseSpermAnimation();
        }
	}
    private void pauseSpermAnimation()
    {
    }
    private void ResumeSpermAnimation()
    {
        Transform tail = this.Sperm.parent.FindChild("Sprite_tail0001");
    }
    private void MoveConstantly()
    {
        if (firstBoost)
        {
            boostTimeSpent += Time.deltaTime;
            if (boostTimeSpent > boostTime )
            {
                this.firstBoost = false;
                this.speed = this.speed / 4.0f;
                pauseSpermAnimation();
            }
        }         
            Vector3 destination = this.Sperm.position;
            // Builds a velocity, not a position. x is the constant speed, y keeps the current
            // vertical velocity and z is zeroed, so the body moves right at a fixed rate.
            destination.x = speed;
            destination.y = this.Sperm.rigidbody.velocity.y;
            destination.z = 0;
            if (!MovingRight)
            {
                this.Sperm.rigidbody.MoveRotation(Quaternion.Slerp(this.Sperm.rigidbody.rotation, Quaternion.identity, 10 * Time.deltaTime));
            }
            this.Sperm.rigidbody.velocity = destination ;
    }
    public void DampSpeed()
    {
    }
    public void Restart()
    {
        this.Sperm.position = new Vector3(0, 2.8f, Sperm.position.z);
        // Multiplying by 4 restores the boost speed only if the previous boost had already divided
        // it; otherwise 40 would become 160.
        if (!this.firstBoost)
        {
            this.speed = this.speed * 4.0f;
        }
        this.firstBoost = true;
        this.boostTimeSpent = 0;
        this.MovingRight = false;
        this.Sperm.rigidbody.velocity = new Vector3(0, 0, 0);
        this.Sperm.rigidbody.angularVelocity = new Vector3(0, 0, 0);
    }
}
