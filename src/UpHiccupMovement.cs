/*
 * Hiccup effect that pushes only upward, using the absolute value of a y roll scaled by
 * CurrentIntensity.
 */
using UnityEngine;

public class UpHiccupMovement : AbstractVirusEffectMovement
{

    public override void CalculateEffectValues()
    {
        float y = Mathf.Abs(Random.Range(movementBounds.minY, movementBounds.maxY));
        ShakeForceVector = new Vector2(0f, y * CurrentIntensity);
    }



}
