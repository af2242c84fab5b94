/*
 * Acts as the single process-wide entry point for analytics: every event method forwards to a
 * collector and does nothing until InstallAndSetupStats has attached a MixpanelStatsCollector
 * component to a given transform's GameObject. Calls made before setup, or after a setup with a
 * null transform, are dropped rather than queued. Once it is installed, each Facebook login event
 * pushes the Facebook user id to the collector as its user identity.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStatsManager
{
	private IStatsCollector collector ;
	
	private Transform SetupTransformHolder;
	
	/// <summary>
	/// Created eagerly by the static initializer, so Instance is never null.
	/// </summary>
	private static readonly GameStatsManager instance = new GameStatsManager();
	public GameConstants.PLAYER_ACTION_TYPE ActionType = GameConstants.PLAYER_ACTION_TYPE.SWIPE;
	
	public static GameStatsManager Instance
	{
		get
		{
			return instance ; 
		}
	}
	
	public void InstallAndSetupStats(Transform SetupTransformHolder) 
	{	
		this.SetupTransformHolder = SetupTransformHolder;

		// A null transform returns after overwriting the stored holder, and keeps any collector
		// installed earlier.
		if (SetupTransformHolder == null) 
		{
			return ; 
		} 
		else
		{
			// Each call with a non-null transform adds a new collector component and a new login
			// handler, and the field then points at the newest collector.
			collector = SetupTransformHolder.gameObject.AddComponent<MixpanelStatsCollector>();
			FBManager.FBLoginEvent += handleFBLogin;
		}
	}

	private void handleFBLogin(){
		collector.setUserID(FB.UserId);
	}

	
	public void OpenGameEvent() 
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.OpenGameEvent();
	}
	
	public void OpenPageEvent(string pageId)
	{
		if (collector == null) 
		{
			return ; 
		}		
		collector.OpenPageEvent(pageId);
	}
	
	public void ExitApplicationEvent()
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.ExitApplicationEvent();
	}
	
	public void StartLevelEvent(int levelNumber)
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.StartLevelEvent(levelNumber); 
	}
	
	public void DeathEvent()
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.DeathEvent();
	}
	
	public void FinishLevelEvent(int levelNumber)
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.FinishLevelEvent(levelNumber);
	}
	
	public void GoodsPurchasedEvent(Dictionary<string, object> item)
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.GoodsPurchasedEvent(item);
	}	
	
	public void FBConnectEvent()
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.FBConnectEvent();
	}

	public void FBUserInfoResult(Dictionary<string, object> results) 
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.FBUserInfoResult (results);
	}

	public void FBInviteFriendsEvent()
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.FBInviteFriendsEvent();
	}	
	
	public void FBInviteFriendsEventResult(int numberOfInvites)
	{
		if (collector == null) 
		{
			return ; 
		}
		collector.FBInviteFriendsEventResult(numberOfInvites);
	}   
	
	public void FBShareEvent()
	{
		if (collector == null) 
		{
			return ; 
		}
		
		collector.FBShareEvent();
	}	
	
	public void FBShareEventResult(string result)
	{
		if (collector == null) 
		{
			return ; 
		}
		collector.FBShareEventResult(result);
	}   

	public void FBUserData(string result)
	{
		if (collector == null) 
		{
			return ; 
		}
		collector.FBUserData(result);
	} 
	public void FBDisconnectEvent()
	{
		if (collector == null) 
		{
			return ; 
		}
		// The disconnect event always goes out with the fixed text "Empty result" as its result.
		collector.FBDisconnectEvent("Empty result");
	} 

	public void SendUsFeedback(string feedback){
		if (collector == null) 
		{
			return ; 
		}
		
		collector.SendUsFeedback(feedback);
	}
}
