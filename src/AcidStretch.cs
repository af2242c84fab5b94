/*
 * Mouse press fires the Animator's "stretch" trigger and release fires "surrender", with pressed
 * tracking the button; hideMe and showMe toggle the renderer, which Awake enables.
 */
using UnityEngine;

public class AcidStretch : MonoBehaviour
{
	private Animator animator;
	private bool pressed=false;

	private void Awake()
	{
		animator = GetComponent<Animator>();
		renderer.enabled = true;
	}
	
	private void OnMouseDown()
	{
		pressed = true;
		print ("on down");
		animator.SetTrigger("stretch");
	}
	
	private void OnMouseUp()
	{
		pressed = false;
		animator.SetTrigger("surrender");
	}
	
	private void startedDeattach()
	{
		print("1st framne "+pressed);
	}
	
	private void hideMe()
	{
		renderer.enabled = false;
	}
	
	public void showMe()
	{
		renderer.enabled = true;
	}
}
