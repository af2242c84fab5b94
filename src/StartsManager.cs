/*
 * Runs the star-award sequence over the children of animatedStarsContainer, each of which must
 * carry a StarAnimation. StartSequence activates the first star. When that star's animation ends,
 * StarAnimation calls ShowCorrespondingFullStar and, if Automatic is set, StartReached, which
 * shows the next star after starShowDelay until StartsNumber stars have been shown. Otherwise
 * ShowNextStarManually steps through the sequence. OnStartReachedEvent is raised after each star's
 * animation finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartsManager : MonoBehaviour 
{
	int currentStarNumber = 0;
	
	public AudioClip star1Sound;
	public AudioClip star2Sound;
	public AudioClip star3Sound;

	public Transform animatedStarsContainer; 

	bool automatic = false;
	
	
	int numberOfStarsToShow = 2;
	
	public float starShowDelay = 1.0F;
	
	
	public bool Automatic
	{
		get
		{
			return automatic;
		}
		set
		{
			automatic = value;
		}
	}
	
	public int StartsNumber
	{
		get
		{
			return numberOfStarsToShow;
		}
		set
		{
			numberOfStarsToShow = value;
		}
	}
	
	public int CurrentStarsNumber
	{
		get
		{
			return currentStarNumber;
		}
	}
	
	void Awake () 
	{
		// All animated stars start inactive so none plays before the sequence begins.
		DeactivateKids();
	}
	
	public void DeactivateKids()
	{
		for(int i = 0; i < animatedStarsContainer.childCount; i++)
		{
			Transform starTransform = animatedStarsContainer.GetChild(i);
			NGUITools.SetActive(starTransform.gameObject,false);
		}
	}
	
	public void StartSequence()
	{
		currentStarNumber = 0;
		if(numberOfStarsToShow > 0)
		{
			ShowStar();
		}
	}
	
	public void ResetSequence()
	{
		currentStarNumber = 0;
	}
	
	public void ShowStar()
	{
		// currentStarNumber must be below the container's child count, because GetChild throws for
		// an index out of range.
		Transform starTransform = animatedStarsContainer.GetChild(currentStarNumber);
		StarAnimation starAnimation = starTransform.GetComponent<StarAnimation>();
		// StarNumber is the 0-based index that StarAnimation later passes back to
		// ShowCorrespondingFullStar.
		starAnimation.StarNumber = currentStarNumber;
		NGUITools.SetActive(starTransform.gameObject,true);
	}
	
	public void ShowCorrespondingFullStar(int starNumber)
	{
		Transform starFullTransform = null ;
		// Index 0 maps to "StarFull1", 1 to "StarFull2" and 2 to "StarFull3"; any other index
		// shows nothing.
		switch(starNumber)
		{
		case 0 :
			starFullTransform =transform.FindChild("StarFull1");
			break;
		case 1 :
			starFullTransform = transform.FindChild("StarFull2");
			break;
		case 2 :
			starFullTransform = transform.FindChild("StarFull3");
			break;
		}
		
		if(starFullTransform != null)
		{
			NGUITools.SetActive(starFullTransform.gameObject,true);
		}
	}
	public IEnumerator StartReached()
	{
		// Example with StartsNumber 2: the first star ends and the counter goes from 0 to 1, so
		// star 1 shows after the delay. When the second ends, the counter reaches 2 and no more
		// stars show.
		currentStarNumber ++;
		
		if(currentStarNumber < numberOfStarsToShow)
		{
			yield return new UnityEngine.WaitForSeconds(starShowDelay);
			ShowStar();
		}
	}
	
	public delegate void StartReachedDelegate();

	public event StartReachedDelegate OnStartReachedEvent;

	
	public void fireStarPlayFinished()
	{
		if(OnStartReachedEvent != null)
		{
			OnStartReachedEvent();
		}
	}
	
	/// <summary>
	/// Shows the star at the current index and then advances, so successive calls show stars 0 to
	/// StartsNumber - 1. Later calls only raise the counter until ResetSequence or StartSequence
	/// sets it back to 0.
	/// </summary>
	public void ShowNextStarManually()
	{
		if(currentStarNumber < numberOfStarsToShow)
		{
			ShowStar();
		}
		currentStarNumber ++;
	}
}
