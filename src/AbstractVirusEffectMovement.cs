/*
 * Applies a repeating push to the player. Once StartEffect runs, ApplyEffectOnTarget fires on a
 * timer and asks subclasses to fill ShakeForceVector through CalculateEffectValues. It then either
 * adds that vector as a force on the player's Rigidbody2D or assigns it as the player's position.
 * Each tick also lowers CurrentIntensity, which subclasses multiply into their pushes.
 */
using UnityEngine;

public class AbstractVirusEffectMovement : MonoBehaviour {

    [System.Serializable]
    public class MovementBounds
    {
        public float minX = 2f;
        public float maxX = 10f;
        public float minY = -100f;
        public float maxY = 100f;
        public float torqueValue;

        public MovementBounds(float minX, float maxX, float minY, float maxY)
        {
            this.minX = minX;
            this.minY = minY;
            this.maxX = maxX;
            this.maxY = maxY;
        }
    }

    public MovementBounds movementBounds;
    
    public float EffectFrequency = 0.01f;
    public float EffectDecay = 0.002f;
    public float CurrentIntensity = 1;
    public bool PhysicsBasedEffect = true;
    protected Vector2 ShakeForceVector = Vector2.zero;
    protected Quaternion ShakeRotationValue = Quaternion.identity;

    private void ApplyEffectOnTarget()
    {
        Transform player = PlayerManager.Instance.GetPlayer();
        if (player != null)
        {
            CalculateEffectValues();
            CalculateRotationEffectValues();
                
            if (PhysicsBasedEffect)
            {
                player.rigidbody2D.AddForce(ShakeForceVector);
            }
            else
            {
                player.position = ShakeForceVector;
            }

            // Drops by EffectDecay on every tick; with the defaults 1 and 0.002 it reaches 0 after
            // 500 ticks.
            CurrentIntensity -= EffectDecay;
        }

    }

    public void StartEffect()
    {
        // The first call comes with no delay, and EffectFrequency is the interval in seconds
        // between later calls.
        InvokeRepeating("ApplyEffectOnTarget",0.0f,EffectFrequency);
    }

    public virtual void CalculateEffectValues()
    {

    }

    public virtual void CalculateRotationEffectValues()
    {

    }

    void Start()
    {

        
    }

    void Update()
    {

    }
}
