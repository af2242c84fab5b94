/*
 * Treats its own GameObject as a menu that starts hidden and can be toggled.
 */
using UnityEngine;

public class LandingPageMenu : MonoBehaviour 
{
	bool menuVisible;
	static GameObject SoundButtonObject;
	// Use this for initialization
	void Start () 
	{ 
		if (!menuVisible)
		{
			Hide();
		}
	}
	
	public void ShowHide()
	{
		if (menuVisible)
		{
			Hide();
		}
		else
		{
			Show();
		}
		// The flag flips after acting, so it matches the state just applied; calling Show or Hide
		// directly does not update it.
		menuVisible = !menuVisible;
	}

	public void Show()
	{
		NGUITools.SetActive(transform.gameObject ,true);
	}

	public void Hide()
	{
		NGUITools.SetActive(transform.gameObject ,false);
	}
}
