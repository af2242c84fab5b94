/*
 * Hiccup effect that pushes only sideways, by an x rolled within movementBounds and scaled by
 * CurrentIntensity.
 */
using UnityEngine;

public class LeftRightHiccupMovement : AbstractVirusEffectMovement
{

    public override void CalculateEffectValues()
    {
        float x = Random.Range (movementBounds.minX, movementBounds.maxX);
        ShakeForceVector = new Vector2(x* CurrentIntensity, 0f);
    }



}
