/*
 * Hiccup effect that pushes in a random direction, rolling x and y independently within
 * movementBounds and scaling both by CurrentIntensity.
 */
using UnityEngine;

public class RandomeHiccupMovement : AbstractVirusEffectMovement
{

    public override void CalculateEffectValues()
    {
        float x = Random.Range(movementBounds.minX, movementBounds.maxX);
        float y = Random.Range(movementBounds.minY, movementBounds.maxY);
        ShakeForceVector = new Vector2(x * CurrentIntensity, y * CurrentIntensity);
    }



}
