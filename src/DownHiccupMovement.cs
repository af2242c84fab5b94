/*
 * Hiccup effect that pushes only downward: the rolled y is forced to zero or below, then scaled by
 * CurrentIntensity, so a roll of 40 or -40 becomes -40 at full intensity.
 */
using UnityEngine;

public class DownHiccupMovement : AbstractVirusEffectMovement
{

    public override void CalculateEffectValues()
    {
        float y = -Mathf.Abs(Random.Range(movementBounds.minY, movementBounds.maxY));
        ShakeForceVector = new Vector2(0f, y * CurrentIntensity);
    }



}
