/*
 * A single collectable sugar that checks each frame whether its renderer bounds overlap the
 * player's. On the first overlap it adds contributionValue through SugarController, plays the
 * pickup sound, plays the energy sound 0.1 seconds later and sets the animator's "eaten" flag.
 * finishedEatenAnimation then destroys it. An NPC whose bounds overlap it destroys it without
 * scoring.
 */
using UnityEngine;
using System.Collections;

public class SugarMolecule : MonoBehaviour {

	private Transform m_CashedTransform;
	private Camera m_CashedCamera;
	public int contributionValue = 1;
	/// <summary>
	/// Set after the first pickup, so overlaps on later frames score nothing more.
	/// </summary>
	private bool takenItem = false;
	private Animator animator;
	
	// Use this for initialization
	void Awake () {
		m_CashedTransform = transform;
		m_CashedCamera = Camera.main;
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(m_CashedTransform.renderer != null && takenItem == false && PlayerManager.Instance.GetPlayer() != null){
				if(m_CashedTransform.renderer.bounds.Intersects(PlayerManager.Instance.GetPlayer().renderer.bounds)){
					OnPlayerHit();
				}// end if
		}// end if
	}// end Update
	
	public void CheckNPCCollision(Transform otherEntity){
		if(otherEntity.renderer.bounds.Intersects(m_CashedTransform.renderer.bounds)){
			OnNPCHit();
		}
	}
	
	public void OnNPCHit(){
		Destroy(this.gameObject);
	}
		
	void OnPlayerHit(){
		if(takenItem == false){
				takenItem = true;
				SugarController.Instance.IncrementSugars(contributionValue);
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.SUGAR_TAKEN_SOUND);
				StartCoroutine(playEnergyIncrease());
				animator.SetBool("eaten",true);
		}// end if
	}// end OnPlayerHit
	
	IEnumerator playEnergyIncrease(){
		yield return new WaitForSeconds(0.1f);
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.ENERGY_INCREASE);
	}
	
	void HandleAnimationReached(){
		
	}
		
	public void finishedEatenAnimation(){
		Destroy(this.gameObject);
	}
}
