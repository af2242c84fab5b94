/*
 * Pulses this object's Animator each time SugarController reports a sugar count change,
 * subscribing in Awake and unsubscribing in OnDestroy; both reported values are ignored.
 */
using UnityEngine;

public class EnergyFeedback : MonoBehaviour {

	Animator animator ;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Awake()
	{
		animator = GetComponent<Animator>();
		SugarController.Instance.OnSugarCountChangeEffectEvent += HandleSugarCountChanged;
	}
	
	public void HandleSugarCountChanged(int newValue, int incrementalValue)
	{
		animator.SetTrigger("Pulse");
	}
	
	void OnDestroy()
	{
		SugarController.Instance.OnSugarCountChangeEffectEvent -= HandleSugarCountChanged;
		
	}
}
