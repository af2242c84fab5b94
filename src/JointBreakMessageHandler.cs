/*
 * Re-raises Unity's joint-break message as an event for listeners, without the force value.
 */
using UnityEngine;

public class JointBreakMessageHandler:MonoBehaviour
{
    public delegate void JointBreakDelegate();
	public event JointBreakDelegate OnJointBreakEvent;
	
	void OnJointBreak( float force )
	{
		if(OnJointBreakEvent != null)
		{
			OnJointBreakEvent();
		}
	}
}
