/*
 * Each frame, moves this object to the player's position plus a fixed offset; while there is no
 * player, the object stays where it is.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public Vector3 offset;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerManager.Instance.GetPlayer() == null){
			return;
		}
		transform.position = PlayerManager.Instance.GetPlayer().position + offset;
	}
}
