/*
 * Collects sugars placed as children of this object. Each physics step, it tests every active
 * child's renderer bounds against the player's. A child whose animator is not yet flagged "eaten"
 * adds one sugar, plays the pickup sound and the delayed energy sound, gets the flag set, shows
 * the energy hint and is destroyed 0.12 seconds later. When hints are allowed, it also adds yummy
 * GUI effects under the UI root, at most ten over this object's lifetime.
 */
using UnityEngine;
using System.Collections;

public class SugarMoleculesChecker : MonoBehaviour {
	
	private Transform m_CashedTransform;
	private static string EATEN_STRING = "eaten";	
	
	private Animator sugarAnimator;
	
	private GameObject yummyToCreate;
	
	private int maxSugars = 10;
	
	private int currentSugarsCreated = 0;
	
	// Use this for initialization
	void Start () {
		m_CashedTransform = transform;
		yummyToCreate = Resources.Load("GUI/Sugars/YummySugarPrefab") as GameObject;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	  
      if(PlayerManager.Instance.GetPlayer() == null){
		return;
	  }

		Transform child = null;
	  
	  for(int i=0;i<m_CashedTransform.childCount;i++){
		child = m_CashedTransform.GetChild(i);
	  	if(child.gameObject.activeSelf){
			if(child.renderer.bounds.Intersects(PlayerManager.Instance.GetPlayer().renderer.bounds)){
				OnPlayerHit(child);
			}
		}
	  }

	}// end FixedUpdate

    void OnPlayerHit(Transform transformToCheck){
        // getting the animator
        sugarAnimator = transformToCheck.GetComponent<Animator>();
        // The animator flag, not a field, marks a child as taken, so a child that still overlaps
        // during the 0.12-second destroy delay is not counted again.
        bool alreadyEaten = sugarAnimator.GetBool(EATEN_STRING);
          
        if(!alreadyEaten){ 
            // not checked yet
            SugarController.Instance.IncrementSugars(1);
            AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.SUGAR_TAKEN_SOUND);
            StartCoroutine(playEnergyIncrease());
            sugarAnimator.SetBool(EATEN_STRING,true);
          
            // creating the yummy sugar effect GUI
            EnergyBar.ShowEnergyHint();
            if(GameConstants.CanDisplayHints()){

			if(currentSugarsCreated < maxSugars){
	            Transform toCreate = NGUITools.AddChild(GuiUtils.GetUIRoot().transform.gameObject,yummyToCreate).transform;
	           currentSugarsCreated ++;
			}
			
            }
                    
			Destroy(transformToCheck.gameObject,0.12f);
        }
        		
    }// end OnPLayerHit
	
	IEnumerator playEnergyIncrease(){
		yield return new WaitForSeconds(0.1f);
		AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.ENERGY_INCREASE);
	}
}
