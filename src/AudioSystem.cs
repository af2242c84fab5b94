/*
 * Declares a single contract for playing a named sound event once at a world position.
 */
using UnityEngine;

public interface AudioSystem
{
	/// <summary>
	/// Plays a one off sound.
	/// </summary>
	/// <param name="eventName">Name of the sound event to play.</param>
	/// <param name="eventPosition">Position at which the event is played.</param>
	void PlayOneShot(string eventName, Vector3 eventPosition);
}
