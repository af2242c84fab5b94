/*
 * Controls the swimmer in 2D. Update tracks the right-arrow key. While the key is held,
 * FixedUpdate adds forward force and eases the transform's rotation toward +30°. When it is
 * released, the rotation eases toward −30° with a weaker force. Every physics step ends in
 * MoveConstantly, which times the opening boost and restores normal speed after it.
 */
using UnityEngine;

public class SpermController2d : MonoBehaviour
{

    private Camera mainCamera;
    public Transform Sperm;
    public float speed = 10.0f;
    public float dampTime = 0.15f;
    public float cameraDeltaX = 0.1f;
    public float cameraDeltaY = 0.5f;
    private bool MovingRight = false;

    private Vector3 cameraAttributes = new Vector3();

    private Vector3 velocity = Vector3.zero;

    private float maxY = 100.0f, minY = -2.0f;
    private bool firstBoost = true;
    private float boostTime = 2.0f, boostTimeSpent = 0.0f;

    private float upAngle = 45f;
    private float downAngle = -45;

    private float clampAngle = 30;
    private float timeToImpulse = 0.5f;
    // Use this for initialization
    void Awake()
    {
        this.mainCamera = Camera.main;
        this.Sperm = transform;
        this.maxY = Screen.height;
        this.firstBoost = true;
        // Quadrupled for the boost. MoveConstantly divides it by 4 once boostTime has passed, so
        // 40 goes back to 10 after 2 seconds.
        this.speed = this.speed * 4;
        this.Sperm.rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
        // If an object with this name exists, its Rigidbody2D is interpolated too; if it is
        // missing, this step is skipped.
        GameObject otherObject = GameObject.Find("ST1222");
        if ( otherObject != null )
        {
            otherObject.transform.rigidbody2D.interpolation = RigidbodyInterpolation2D.Interpolate;
        }
    }
    void Start()
    {

    }
    void FixedUpdate()
    {
        Vector3 currentVelocity = this.Sperm.rigidbody2D.velocity;
        // During the opening boost no force or tilt is applied, and only MoveConstantly runs.
        if (!firstBoost)
        {
            if (MovingRight)
            {
                if (currentVelocity.y < 10.0f)
                {
                        timeToImpulse = 0.5f;
                        Vector3 imp = this.Sperm.transform.right * 5.0f;
                        // AddForce uses the default continuous force mode, so the 5 units along
                        // the facing direction build up over steps rather than acting as one
                        // impulse.
                        this.Sperm.rigidbody2D.AddForce(imp);
                        ResumeSpermAnimation();
                }
                Quaternion rotation = Quaternion.identity;
                rotation.eulerAngles = new Vector3(0.0f, 0.0f, clampAngle);
                Quaternion newRotation = Quaternion.Slerp(this.Sperm.transform.rotation, rotation, 2 * Time.deltaTime);
                // Rotation is written on the transform, not through the body. Each step it eases 2
                // × step time of the remaining angle toward +30°.
                this.Sperm.rotation = newRotation;
                
            }
            else
            {
                Quaternion rotation = Quaternion.identity;
                rotation.eulerAngles = new Vector3(0.0f, 0.0f, -clampAngle);
                Quaternion newRotation = Quaternion.Slerp(this.Sperm.transform.rotation, rotation, 2 * Time.deltaTime);
                Vector3 imp = this.Sperm.transform.right * 1.0f;
                this.Sperm.rotation = newRotation;
                
                
                // With the key released the body still pushes forward, at a fifth of the held
                // force, while its nose turns downward.
                this.Sperm.rigidbody2D.AddForce(new Vector2(imp.x,imp.y));
            }
        }
        MoveConstantly();
    }

    void Update()
    {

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
    }
    private void MoveConstantly()
    {
        if (firstBoost)
        {
            boostTimeSpent += Time.deltaTime;
            // The comparison is strict, so with 0.02 s steps the boost ends on the first step
            // where the total goes past 2 s.
            if (boostTimeSpent > boostTime)
            {
                this.firstBoost = false;
                this.speed = this.speed / 4.0f;
                pauseSpermAnimation();
            }
        }
        Vector3 newVelocity = this.Sperm.position;
        // Builds a velocity vector from the constant speed and the current vertical velocity, with
        // z zeroed.
        newVelocity.x = speed;
        newVelocity.y = this.Sperm.rigidbody2D.velocity.y;
        newVelocity.z = 0;
        this.Sperm.rigidbody2D.velocity = newVelocity;
    }
    public void DampSpeed()
    {
    }
    public void Restart()
    {
        this.Sperm.position = new Vector3(0, 2.8f, Sperm.position.z);
        // Multiplying by 4 restores the boost speed only when the previous boost had already
        // divided it; a boost still running keeps its speed.
        if (!this.firstBoost)
        {
            this.speed = this.speed * 4.0f;
        }
        this.firstBoost = true;
        this.boostTimeSpent = 0;
        this.MovingRight = false;
        this.Sperm.rigidbody2D.velocity = new Vector2(0, 0);
    }
}
