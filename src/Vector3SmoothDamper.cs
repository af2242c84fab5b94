using UnityEngine;

public class Vector3SmoothDamper : MonoBehaviour 
{
	/// <summary>
	/// Approximate time in seconds to reach the destination; smaller values move faster.
	/// </summary>
	public float dampTime = 1f;
  
  // Location we want to move the object to
  public Vector3 Destination;
  
  // The object affected by the velocity of the object being damped.
  public Vector3 AffectedVector;
  
  // Damping 
  private Vector3 velocity = Vector3.zero;
    
  

	// Use this for initialization
  	void Start() 
  	{
		
  	}
  
  void Update() 
  {
    
		// Velocity carries over between frames, so resetting it would restart the easing.
		AffectedVector = Vector3.SmoothDamp(AffectedVector, Destination, ref velocity, dampTime);
  }
  
  /// <summary>
  /// The ref argument is copied; later changes to the caller's variable are not seen, and the
  /// result must be read from AffectedVector.
  /// </summary>
  public void SetAffectedVector(ref Vector3 AffectedVector)
  {
  	this.AffectedVector = AffectedVector;
  }
  
  public void SetDestinationVector(ref Vector3 Destination)
  {
  	this.Destination = Destination;
  }
}
