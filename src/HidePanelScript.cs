using UnityEngine;

public class HidePanelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides the parent panel when this child is clicked.
	/// </summary>
	void OnClick()
	{
		NGUITools.SetActive(transform.parent.gameObject, false);
	}
}
