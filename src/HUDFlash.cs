/*
 * Shows a full-screen white GUITexture flash that fades out over fadeTime seconds, then destroys
 * both the flash holder and this object. Awake builds the hidden holder. FlashIt starts a flash,
 * and Update drives the fade, re-flashing until numberOfFlashesToDo flashes are done.
 */
using UnityEngine;

public class HUDFlash : MonoBehaviour {

	public float fadeTime = 1;
	int numberOfFlashesToDo = 1;

	GUITexture flashGUITexture;
	GameObject flashHolder;
	Color c;
	float t;

	int currentNumberOfFlshes;

	void Awake () 
	{
		flashHolder = new GameObject("flashHolder");
		flashGUITexture = flashHolder.AddComponent<GUITexture>();
		flashGUITexture.texture = Resources.Load("Level/WhiteFlash") as Texture2D;
		flashHolder.transform.position = new Vector3(0.5f, 0.5f, 0);

		flashHolder.transform.localScale = new Vector3(1, 1, 1);
		flashHolder.SetActive(false);
		
		c = flashGUITexture.color;
		c.a =  0;
	}

	public void FlashIt()
	{
		c.a = 1;
		t=0;
		flashHolder.SetActive(true);
	}
	
	void Start ()
	{
	}
	
	void Update () 
	{
		if (c.a > 0)
		{
			t+=Time.deltaTime * (1/fadeTime);
			// Alpha falls from 0.5 to 0 as t reaches 1. Lerp clamps t, so alpha lands on exactly 0
			// and the check below fires; with fadeTime 1 this takes one second.
			c.a = Mathf.Lerp(1, 0, t) * 0.5f;
			flashGUITexture.color = c;
			
			if (c.a == 0)
			{
				flashHolder.SetActive(false);
				currentNumberOfFlshes++;
				if (currentNumberOfFlshes == numberOfFlashesToDo)
				{
					Destroy(flashHolder);
					Destroy(gameObject);
				}
				else
				{
					ReFlash();
				}
			}
		}
	}

	void ReFlash()
	{
		FlashIt();
	}

}
