/*
 * Virus whose hit on the player saves the player's position, rotation and x drag state, installs a
 * movement component and drains 30 energy. It also calls StopObjectMovement, ResetRotations and
 * DisablePhysics on the virus itself. A target without a Sperm component gets nothing beyond the
 * base call. Two shake coroutines can jostle the player: one moves the transform, the other adds
 * random force and torque. Each fades by shakeDecay per step until intensity runs out, the sperm
 * is gone or affectorTaken clears. EffectTimeFinished zeroes the intensity and restores the
 * player's gravity and drag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HerbesVirus : VirusBase
{
    public bool physicsShake;
    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shakeDecay;
    public float positionShakeIntensity;
    public float rotationShakeIntensity;

    private float orgXDragValue;
    private bool orgIsXDragValueApplied;


    /// <summary>
    /// Static, so it counts active hits across every HerbesVirus; its value drives the 'herbes'
    /// animator integer, letting overlapping hits stack.
    /// </summary>
    static int activeCounter = 0;

    [System.Serializable]
    public class PhysicsBounds
    {
        public float minX;
        public float maxX;
        public float minY;
        public float maxY;
        public float torqueValue;
    }

    public PhysicsBounds physicsBounds;


    public override void OnEffectStart(Transform affectedByTransform)
    {
        base.OnEffectStart(affectedTransform);
        spermScript = affectedByTransform.GetComponent<Sperm>();

        if (spermScript != null)
        {
            Debug.Log("ddddddddddddddddddddddd");
            originPosition = spermScript.transform.position;
            originRotation = spermScript.transform.rotation;

            orgXDragValue = PlayerManager.Instance.getPlayerXDragValue();
            orgIsXDragValueApplied = PlayerManager.Instance.IsXDragApplied();
            InstallMovementComponent();
            activeCounter++;
            if (spermAnimator != null)
                spermAnimator.SetInteger("herbes", activeCounter);
            StopObjectMovement();
            ResetRotations();
            DisablePhysics();
            // Stops the virus's own bobbing; UpDownMovement's OnDestroy halts its iTween.
            UpDownMovement upDownMovement = gameObject.GetComponent<UpDownMovement>();
            if (upDownMovement != null)
            {
                Destroy(upDownMovement);
            }


            LevelManager.Instance.CurrentLevel.Energy.reduceUnitsBy(
                Level.LosingReasonEnum.Virus_Hit,
                30f
            );





        }


    }

    IEnumerator ShakeSperm()
    {


        // Each pass waits at least 0.01 s; with intensity 1 and shakeDecay 0.1 the loop runs 10
        // times before intensity reaches 0.
        while (positionShakeIntensity > 0f && spermScript != null && affectorTaken)
        {
			
            Vector2 shakeValueVector = Random.insideUnitCircle * positionShakeIntensity;

            // Offsets the current position by a random point within a circle of radius
            // positionShakeIntensity, keeping the saved z.
            Vector3 shakedVector = new Vector3(
                    spermScript.transform.position.x + shakeValueVector.x,
                    spermScript.transform.position.y + shakeValueVector.y,
                    originPosition.z);

            spermScript.transform.position = shakedVector;

            Quaternion newRotation = Quaternion.Euler(
                                     spermScript.transform.eulerAngles.x,
                                     spermScript.transform.eulerAngles.y,
                                     spermScript.transform.eulerAngles.z + Random.Range(-rotationShakeIntensity, rotationShakeIntensity)
                                     );
            spermScript.transform.rotation = newRotation;

            positionShakeIntensity -= shakeDecay;
            yield return new WaitForSeconds(0.01f);
        }




    }


    IEnumerator ShakeSpermPhysics()
    {

        while (positionShakeIntensity > 0f && spermScript != null && affectorTaken)
        {


            float xForceValue = Random.Range(physicsBounds.minX, physicsBounds.maxX);
            float yForceValue = Random.Range(physicsBounds.minY, physicsBounds.maxY);
            // Force rolled within physicsBounds and scaled by intensity, e.g. bounds 10 to 20 with
            // intensity 0.5 give 5 to 10.
            Vector2 shakeValueVector = new Vector2(xForceValue * positionShakeIntensity, yForceValue * positionShakeIntensity);

            spermScript.rigidbody2D.AddForce(shakeValueVector);
            spermScript.rigidbody2D.AddTorque(Random.Range(-physicsBounds.torqueValue, physicsBounds.torqueValue));

            positionShakeIntensity -= shakeDecay;
            yield return new WaitForSeconds(0.01f);
        }

    }

    public override void EffectTimeFinished()
    {
        // Zeroing intensity makes either shake loop exit at its next check.
        positionShakeIntensity = 0;
        OnEffectEnd(affectedTransform);

        activeCounter--;
        // The animator is reset only when no other HerbesVirus hit remains, and the counter is
        // clamped at 0 there.
        if (spermAnimator != null && activeCounter <= 0)
        {
            activeCounter = 0;
            spermAnimator.SetInteger("herbes", activeCounter);
        }
        PlayerManager.Instance.RestorOrgSpermGravityScale();
        PlayerManager.Instance.RestorOrgSpermXDragValue(orgXDragValue, orgIsXDragValueApplied);
        PlayerManager.Instance.ChangePlayerGravityScale(0);
    }

}
