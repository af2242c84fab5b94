/*
 * Plays the medal reward effect. StopAnimation freezes the animator, and after 0.3 seconds the
 * coroutine shows the shine panel, plays a bling sound and spawns ten star effects scattered
 * around the shine object.
 */
using UnityEngine;
using System.Collections;

public class MedalAnimationScript : MonoBehaviour 
{
	Animator animator;
	GameObject shineObjectPanel;
	GameObject shineGameObject;

	void Start () 
	{
		animator = GetComponent<Animator>();
		shineObjectPanel = GameObject.Find("WShinePanel");
		shineGameObject = GameObject.Find ("WShine");
		NGUITools.SetActive(shineObjectPanel, false);
	}

	void StopAnimation()
	{
		if (animator != null)
		{
			animator.speed = 0;
		}
		StartCoroutine(ShowShineAfterDelay());
	}

	IEnumerator ShowShineAfterDelay()
	{
		yield return new WaitForSeconds(0.3f);
		NGUITools.SetActive(shineObjectPanel, true);
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.BLING);

		// Star i appears after (i+1)/20 seconds, so the ten stars arrive in 0.05 s steps from 0.05
		// s to 0.5 s.
		for (int i = 0; i < 10; i++)
		{
			StartCoroutine(WaitAndCreateStar((i+1) / 20f));
		}
	}

	IEnumerator WaitAndCreateStar(float delay)
	{
		yield return new WaitForSeconds(delay);

		GameObject starPrefab = Resources.Load("Gui/GuiOutterPrefabs/LevelUpStarsAnimation") as GameObject;

		GameObject star = NGUITools.AddChild (GuiUtils.GetUIRoot().gameObject, starPrefab);
		// The integer overload of Random.Range excludes its maximum, so each star lands -300 to
		// 299 units from the shine on each axis.
		star.transform.localPosition = new Vector3(shineGameObject.transform.localPosition.x + Random.Range(-300,300), 
													   shineGameObject.transform.localPosition.y + Random.Range(-300,300),
													   0);
	}
}
