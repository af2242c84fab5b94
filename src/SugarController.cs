/*
 * Tracks sugar for the current level and for the player's saved bank, which is stored in the
 * PlayerPrefs key "TotalSugars". SugarModel snapshots the bank when a level loads, counts the
 * level's pickups on top of it, and SaveTotalSugars adds that count back into the key. The
 * SugarController singleton updates the current level's model and raises a change event when sugar
 * is collected. It also deducts spent sugar from the bank, raising a finished event when the bank
 * reaches zero. It can list the sugars lying near a point. LevelWasLoaded must run first so that
 * the level count starts at zero.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SugarModel{
	/// <summary>
	/// Not serialized, so this bank snapshot holds only what LevelWasLoaded last read.
	/// </summary>
	[System.NonSerializedAttribute] 
	private int totalSugarsCount;
	private int levelNumber;
	
	private int count;	
	
	public SugarModel (){
	}

	
	public int Level{
		get{
			return levelNumber;
		}
		set{
			levelNumber = value;
		}
	}
	
	public int Count{
		get{
			return count;
		}
	}

	
	/// <summary>
	/// Bank snapshot plus this level's pickups: for example, 40 banked and 3 collected gives 43.
	/// </summary>
	public int TotalSugars{
		get{
			return totalSugarsCount + count;
		}
	}
	
	public int LevelCollectedSugars{
		get{
			return count;
		}
	}
	
	/// <summary>
	/// Reads the bank fresh and adds the level count, so calling this twice for one level adds the
	/// count twice.
	/// </summary>
	public void SaveTotalSugars(){
		int actualTotalSugars = PlayerPrefs.GetInt("TotalSugars");
		PlayerPrefs.SetInt("TotalSugars", actualTotalSugars + count);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Resets the level count and snapshots the bank; a missing key reads as 0.
	/// </summary>
	public void LevelWasLoaded(){
		totalSugarsCount = PlayerPrefs.GetInt("TotalSugars");
		count     = 0;
	}

	public void Increment(int value){
		this.count += value;
	}
	
}


public class SugarController  {
	
	// internal stuff
	private static readonly SugarController instance = new SugarController();
	
	// listing the sugar molecules found close to a position
	private List<Transform> closeToSugars = new List<Transform>();
	
	// the maximum number of sugars to be found in a level
	private int maxSugarsAllowed = 100;
	
	// caches the Sugars root object to translate from sugar to sugar and find nearby sugars
	private GameObject m_CashedSugarParent;

	// Event triggers used to notify last sugar on the screen
	public delegate void SugarsFinishedDelegate ();
	public event SugarsFinishedDelegate OnSugarsFinishedEvent;
	
	public delegate void SugarCountChangeEffectDelegate (int newValue, int incrementalValue);
	public event SugarCountChangeEffectDelegate OnSugarCountChangeEffectEvent;
	
	SugarController (){
	}
	
	public static SugarController Instance{
		get{
			return instance;
		}
	}
	
	/// <summary>
	/// Listeners receive the model's count after the update, along with the value that was passed
	/// in.
	/// </summary>
	public void IncrementSugars(int value){
	
		LevelManager.Instance.CurrentLevel.Sugars.Increment(value);
		if(OnSugarCountChangeEffectEvent != null){
			OnSugarCountChangeEffectEvent(LevelManager.Instance.CurrentLevel.Sugars.Count,value);
		}
		
	}
	
	/// <summary>
	/// Spends from the saved bank only if the bank covers the cost. With 5 banked, consuming 5
	/// leaves 0, raises the finished event and returns true. Consuming 6 writes nothing and returns
	/// false.
	/// </summary>
	public bool ConsumeSugars(int valueToConsume){
		
		int totalSugarsOnBank = PlayerPrefs.GetInt("TotalSugars");
		
		// decreasing the sugars owned
		if(totalSugarsOnBank - valueToConsume >= 0){
			totalSugarsOnBank -= valueToConsume;
			
			if(totalSugarsOnBank == 0){
				NotifySugarsDepleated();
			}
			
			// Updating the total sugars value
			PlayerPrefs.SetInt("TotalSugars",totalSugarsOnBank);
			PlayerPrefs.Save();
			
			return true;
		}else{
			// the valueToConsume is greater then the actual amount of sugars
			return false;
		}
		
		
	}
	
	// used to notify hints about running out of sugars
	public void NotifySugarsDepleated(){
		if(OnSugarsFinishedEvent != null){
			OnSugarsFinishedEvent();	
		}
	}
	
	/// <summary>
	/// Gets the close to sugar molecules.
	/// </summary>
	/// <returns>
	/// The close to sugar molecules.
	/// </returns>
	/// <param name='toCheckUpon'>
	/// To check upon.
	/// </param>
	public List<Transform> GetCloseToSugarMolecules(Transform toCheckUpon){
		// First step is to see how many sugar molecules are closer
		if(m_CashedSugarParent == null){
			// The lookup by name repeats only until it succeeds; after that, the cached object is
			// reused.
			m_CashedSugarParent = GameObject.Find("Sugars parent");	
		}
				
		// Second step is to see if we even have sugar molecules in the scene
		if(m_CashedSugarParent == null){
			// we have a problem
			return null;
		}
		
		// clearing the buffer
		closeToSugars.Clear();
		if(m_CashedSugarParent != null){
			for(int i=0; i < m_CashedSugarParent.transform.childCount;i++){
					// getting the distance betweem the push wave and the sugars created
					float distance = Vector3.Distance(m_CashedSugarParent.transform.GetChild(i).position, toCheckUpon.position);
					// Only children strictly closer than 10 units are kept; a distance of 0
					// excludes a sugar sitting exactly at the checked position.
					if(distance < 10f && distance > 0){
						closeToSugars.Add(m_CashedSugarParent.transform.GetChild(i));
					}
			}// end FOR
		}// end if
		// The same list instance is returned on every call and cleared on the next one, so callers
		// must copy it to keep the results.
		return closeToSugars;
	}
	
	
}
