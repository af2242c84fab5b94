/*
 * On Awake, shows the mobile hint and hides the PC/web hint.
 */
using UnityEngine;
public class PlatformHintSelector : MonoBehaviour 
{
	public GameObject MobileHint;
	public GameObject PCWebHint;
	
	void Awake()
	{
		NGUITools.SetActive(MobileHint,true);
		NGUITools.SetActive(PCWebHint,false);
		
	}
}
