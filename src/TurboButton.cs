/*
 * Hands the turbo button's sprite to the player's Sperm component at start. Then, every tenth
 * frame, it fades the button to 0.3 alpha while the player's screen position is below maxIgnoreXY
 * in both x and y, and back to full alpha otherwise.
 */
using UnityEngine;

public class TurboButton : MonoBehaviour
{
	
	UIButton btnComp;
	
	
	Transform thePlayer;
	
	Sperm spermScript;
	
	Vector3 spermPos;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		
		thePlayer = PlayerManager.Instance.GetPlayer();
		spermScript = thePlayer.GetComponent<Sperm> ();
		spermScript.TurboButtonSprite = GetComponent<UISprite>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//update every 10 frames
		if (Time.frameCount % 10 == 0)
		{
			spermPos = Camera.main.WorldToScreenPoint( thePlayer.position );
			
			if (spermPos.x < spermScript.maxIgnoreXY && spermPos.y < spermScript.maxIgnoreXY )
				TweenAlpha.Begin( gameObject, 0.4f, 0.3f );
			else
				TweenAlpha.Begin( gameObject, 0.4f, 1f);
		}

	}
	
	void OnDestroy()
	{
		
	}
}
