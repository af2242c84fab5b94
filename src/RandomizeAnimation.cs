using UnityEngine;

public class RandomizeAnimation : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Animator animations = GetComponent<Animator>();
		// Integer overload excludes the max, so speed is only 1 or 2.
		animations.speed = Random.Range(1, 3);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PlayPopSound()
	{
		// Pop plays only while this renderer is on screen.
		if (this.renderer != null && this.renderer.isVisible)
		{
			AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.ACID_POND_POP);
		}
	}
}
