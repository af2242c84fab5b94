/*
 * Spins its object around the z axis at a constant speed. MoveableEntity.doDie adds it to a dying
 * racer so that it turns while it falls.
 */
using UnityEngine;

public class ConstantRotator : MonoBehaviour
{
	/// <summary>
	/// Degrees per second around z.
	/// </summary>
	public float degreesPerSecond = 360f;

	void Update()
	{
		transform.Rotate(new Vector3(0, 0, degreesPerSecond * Time.deltaTime));
	}
}
