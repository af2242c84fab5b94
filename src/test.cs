/*
 * Prints the attached sprite's bounds once when the component starts.
 */
using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		print(GetComponent<SpriteRenderer>().sprite.bounds);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
