/*
 * Moves a computer-controlled racer with physics forces along a waypoint route, and lets an
 * attacker charge the player. Start takes a route number from the level's waypoint container. Each
 * FixedUpdate then does one of two things: it charges a locked target, or it follows the route
 * toward a jittered midpoint, blends its heading and turns to face its velocity. The trigger
 * callbacks set and clear the target, and destruction deregisters the racer before notifying
 * listeners.
 */
using System;
using UnityEngine;

public class OtherSperm : MonoBehaviour
{
    public delegate void OtherSpermDestroyedDelegate(Transform transform);
    public event OtherSpermDestroyedDelegate OnOtherSpermDestroyedEvent;

    public bool finishedRace;

    Vector2 nextWP;
    Vector2 midWP;

    int routeNum;

    Transform attackTareget;

    bool didAttack;
    
    /// <summary>
    /// Set on the racer in the scene; only an attacker charges the player.
    /// </summary>
    public bool attacker = false;

    public int racePosition;

    public float intelligenceFactor = 1.0f;
    float speed = 1.0f;

    Vector2 newDirection;
    Vector2 targetDirection;
    Vector2 currentDirection;

    float angle;
    float velocityAngle;

    public float IntelligenceFactor
    {
        get
        {
            return intelligenceFactor;
        }
        set
        {
            intelligenceFactor = value;
            speed = intelligenceFactor / 5;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Both points start at the racer's own position, so the first FixedUpdate sees nextWP.x <=
        // x and fetches a real waypoint at once.
        nextWP = midWP = (Vector2)transform.position;

        routeNum = LevelManager.Instance.wayPointCont.assignARoute();

        speed = intelligenceFactor / 5;

        rigidbody2D.gravityScale = 0.0f;
        rigidbody2D.drag = 0.4f;
        rigidbody2D.fixedAngle = true;

        print(gameObject.name + " got route " + routeNum + " will attack: " + attacker);
    }

    void FixedUpdate()
    {
        //draw debug line
        Debug.DrawLine(transform.position,(Vector3)midWP,Color.blue);
        Debug.DrawLine((Vector3) midWP, (Vector3)nextWP, Color.red);

        // The charge runs only while the target is to the right. Once the target is behind, or
        // didAttack has latched within 1 unit, the racer goes back to its route.
        if (!didAttack && attackTareget != null && attackTareget.position.x > transform.position.x)
        {
            rigidbody2D.AddForce((attackTareget.position - transform.position) * 100);
            if (Vector2.Distance(attackTareget.position, transform.position) < 1f)
            {
                didAttack = true;
            }
        }
        else
        {
          

            //set route next point if no current wp
            if(nextWP.x<=transform.position.x)
            {
                nextWP = LevelManager.Instance.wayPointCont.GetRouteNextWPFrom(transform.position, routeNum);
                // Moving half the distance gives the midpoint: from (0,0) toward (4,2), midWP is
                // (2,1), and then its y is shifted by up to 1 either way.
                midWP = Vector2.MoveTowards((Vector2)transform.position,nextWP, Vector2.Distance(transform.position, nextWP) / 2);      
                midWP.y += UnityEngine.Random.Range(-1f, 1f);
            }

            if(midWP.x<=transform.position.x)
            {
                midWP = nextWP;
            }

            //get current velocity and direction
            currentDirection = rigidbody2D.velocity;
            currentDirection.Normalize();

            //get target direction
            targetDirection = midWP - (Vector2)transform.position;
            targetDirection.Normalize();

            //get the middle dir
            newDirection = Vector2.Lerp(currentDirection, targetDirection, 0.05f);

            //add force
            rigidbody2D.AddForce(newDirection * 10.0f);

            //limit/fix rotation
            rigidbody2D.fixedAngle = true;
            angle = getVelocityAngle();

            if (angle < 0)
            {
                angle = 360 + angle;
            }

            transform.localEulerAngles = Vector3.forward * angle;
        }
    }

    float getVelocityAngle()
    {
        velocityAngle = Vector2.Angle(rigidbody2D.velocity, Vector2.right);

        // With z = 0 the cross product's z equals -velocity.y, so a downward velocity flips the
        // angle. For (0,-1), Angle gives 90 and this returns 270, a 0-360 counterclockwise angle.
        Vector3 cross = Vector3.Cross(rigidbody2D.velocity, Vector2.right);

        if (cross.z > 0f)
        {
            velocityAngle = 360f - velocityAngle;
        }

        return velocityAngle;
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (attacker && other.tag == GameConstants.PLAYER_OBJ_TAG)
        {
            attackTareget = other.transform;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == GameConstants.PLAYER_OBJ_TAG)
        {
            attackTareget = null;
            didAttack = false;
        }
    }

    void OnDestroy()
    {
        RaceManager.Instance.DeRegisterRacer(transform);
        if (OnOtherSpermDestroyedEvent != null)
        {
            OnOtherSpermDestroyedEvent(transform);
        }
    }
}
