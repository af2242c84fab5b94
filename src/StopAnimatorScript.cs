/*
 * Freezes its Animator by setting its speed to 0; StopAndRemove also destroys the GameObject.
 */
using UnityEngine;

public class StopAnimatorScript : MonoBehaviour {

	private Animator animator;
	
	// Use this for initialization
	void Start () 
	{
		animator = GetComponent<Animator>();
	}

	void StopAnimation()
	{
		if (animator != null)
		{
			animator.speed = 0;
		}
	}

	void StopAndRemove()
	{
		if (animator != null)
		{
			animator.speed = 0;
		}
		Destroy (this.gameObject);
	}
}
