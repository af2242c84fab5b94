/*
 * Toggles pause on each release of the P key. Every frame it sets Time.timeScale to 0 while paused
 * and to 1 otherwise, which replaces any other value.
 */
using UnityEngine;

public class Pauser : MonoBehaviour {
	
	private bool paused = false;
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.P))
        {
            paused = !paused;
        }

        if (paused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }
	}
}
