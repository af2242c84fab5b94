using UnityEngine;

public class StationaryWBC : WBCbase {

    private bool visibleItem = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Plays the sighting sound when it comes into view and stops it when it leaves.
        if (this.renderer != null && renderer.isVisible && !visibleItem)
        {
            visibleItem = true;
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.WB_SEEN);
        }
        else if (this.renderer != null && !renderer.isVisible && visibleItem)
        {
            visibleItem = false;
            AudioManager.StopPlayingSound(GameConstants.GAME_SOUNDS.WB_SEEN);
        }
	}
}
