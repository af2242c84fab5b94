/*
 * Each frame, rewrites the attached NGUI label as "X " followed by the lives count from
 * LivesController, reusing one StringBuilder that is emptied in place.
 */
using UnityEngine;

public class SugarHUD : MonoBehaviour {
	
	private UILabel m_CashedText;
	
	private System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();
	
	void Awake(){
		m_CashedText = GetComponent<UILabel>();
	}
	
	// Use this for initialization
	void Start () {	
	}
		
	void Update () {
		sBuilder.Length = 0;
		sBuilder.Capacity = 0;
		sBuilder.Append("X ");
		sBuilder.Append(LivesController.Instance.LivesNumber);		
		m_CashedText.text = sBuilder.ToString();
		
	}
}
