/*
 * On Awake, shows the mobile hint on a mobile platform and the PC/web hint elsewhere.
 */
using UnityEngine;
public class PlatformHintSelector : MonoBehaviour 
{
	public GameObject MobileHint;
	public GameObject PCWebHint;
	
	void Awake()
	{
		NGUITools.SetActive(MobileHint,Application.isMobilePlatform);
		NGUITools.SetActive(PCWebHint,!Application.isMobilePlatform);
		
	}
}
