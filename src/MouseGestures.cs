/*
 * Feeds mouse input into the FingerGestures base class by overriding how a finger's phase and
 * position are read. The finger's index picks the mouse button, and every finger reports the mouse
 * pointer as its position. The phase logic compares the pointer with the finger's stored position
 * to tell a stationary finger from a moving one.
 */
using UnityEngine;

/// <summary>
/// Example FingerGestures controller that translates Mouse input to finger gesture input
/// </summary>
public class MouseGestures : FingerGestures
{
	protected override void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Get a finger's current phase
	/// </summary>
	/// <param name="finger">The finger to get the phase of</param>
	/// <returns>The finger's current phase</returns>
	protected override FingerPhase GetPhase( Finger finger )
	{
        var index = finger.Index;
        if( Input.GetMouseButton( index ) )
        {
            // A button pressed this frame is Began. Otherwise a squared drift below 1 from the
            // finger's last position counts as Stationary, e.g. a 0.5 px move gives 0.25, and
            // anything larger is Moved.
            if( Input.GetMouseButtonDown( index ) )
                return FingerPhase.Began;
            else if( ( GetPosition( finger ) - finger.Position ).sqrMagnitude < 1 )
                return FingerPhase.Stationary;
            else
                return FingerPhase.Moved;
        }
        else
        {
            if( Input.GetMouseButtonUp( index ) )
                return FingerPhase.Ended;
            else 
                return FingerPhase.None;
        }
	}
	
    /// <summary>
    /// Retrieve a finger's current position
    /// </summary>
    /// <param name="finger">The finger to get the position of</param>
    /// <returns>The finger's current position</returns>
	protected override Vector2 GetPosition( Finger finger  )
	{
		return Input.mousePosition;
	}
}
