/*
 * Turns each analytics call into a Mixpanel event. Awake sets the token, the identity and the
 * super properties once; after that, each method builds a small property dictionary and sends it
 * under a key from GameConstants. The Facebook user-info path instead switches the distinct id to
 * the Facebook id and creates a Mixpanel profile from the user fields. setUserID or
 * FBUserInfoResult can later replace the identity set in Awake.
 */
using UnityEngine;
using System ;
using System.Collections.Generic;
using Ju.Basic;

public class MixpanelStatsCollector : MonoBehaviour , IStatsCollector
{
	/// <summary>
	/// Read only once, in Awake; later changes to this field do not reach Mixpanel.
	/// </summary>
	public string DistinctID ; 
	
	
	void Awake() 
	{	
		Mixpanel.Token = "YOUR_MIXPANEL_TOKEN";
		Mixpanel.DistinctID = DistinctID ; 
		// Super properties are attached to every event sent afterwards. Datetime is captured in
		// Awake, so it records when the collector started, not when each event happened.
		Mixpanel.AddSuperProperty("platform", Application.platform.ToString());
		Mixpanel.AddSuperProperty("quality", QualitySettings.names[QualitySettings.GetQualityLevel()]);
		Mixpanel.AddSuperProperty("fullscreen", Screen.fullScreen);
		Mixpanel.AddSuperProperty("resolution", Screen.width + "x" + Screen.height);
		Mixpanel.AddSuperProperty ("datetime",DateTime.Now.ToString());
	}

	public void OpenGameEvent() 
	{
		Dictionary<String, object> keyPar = new Dictionary<string, object> ();

		Mixpanel.SendEvent (GameConstants.OPEN_GAME_EVENT_KEY,keyPar);

	}
	
	public void OpenPageEvent(string pageId) 
	{
		Dictionary<String, object> keyPar = new Dictionary<string, object> ();

		keyPar.Add ("pageID", pageId);

		Mixpanel.SendEvent (GameConstants.OPEN_PAGE_EVENT_KEY,keyPar);
	}

	public void ExitApplicationEvent() 
	{
		Mixpanel.SendEvent (GameConstants.APPLICATION_EXIT_KEY,new Dictionary<String,object>());
	}

	
	public void StartLevelEvent(int levelNumber) 
	{
		Dictionary<String, object> keyPar = new Dictionary<string, object> ();

		// The level number is sent as a string, e.g. level 3 becomes "3".
		keyPar.Add ("levelNumber", levelNumber + "");
		
		Mixpanel.SendEvent (GameConstants.START_LEVEL_KEY,keyPar);
	}

	public void DeathEvent() 
	{	
		Mixpanel.SendEvent (GameConstants.DEATH_EVENT_KEY,new Dictionary<string,object>() );	
	}
	

	public void FinishLevelEvent(int levelNumber) 
	{
		Dictionary<String, object> keyPar = new Dictionary<string, object> ();
		
		keyPar.Add ("levelNumber", levelNumber + "");
		
		Mixpanel.SendEvent (GameConstants.FINISH_LEVEL_KEY,keyPar);
	}
	
	
	public void GoodsPurchasedEvent(Dictionary<string, object> item) 
	{
		Mixpanel.SendEvent (GameConstants.GOODS_PURCHASE_KEY, new Dictionary<String,object> (){{"time",DateTime.Now.ToString()}});
	}
	
	public void FBConnectEvent()
	{
		Mixpanel.SendEvent (GameConstants.FBCONNECT_KEY, new Dictionary<String,object> () {{"time",DateTime.Now.ToString()}});
	}

	public void FBInviteFriendsEvent()
	{
		Mixpanel.SendEvent (GameConstants.FBINVITE_FRIENDS_KEY, new Dictionary<String,object> () {{"time",DateTime.Now.ToString()}});
	}

	public void FBShareEvent()
	{
		Mixpanel.SendEvent (GameConstants.FBSHARE_KEY, new Dictionary<String,object> () {{"time",DateTime.Now.ToString()}});
	}

	public void SendUsFeedback(string feedback)
	{
		Mixpanel.SendEvent (GameConstants.SEND_US_FEEDBACK_KEY, new Dictionary<String,object> (){{"feedback",feedback}});
	
	}

	public void FBUserInfoResult(Dictionary<string, object> item){
		// Only a non-null id switches the identity. The email moves to the $email key that
		// Mixpanel uses for a profile's email, so the caller's dictionary is changed in place
		// before it is sent as the profile.
		if(item.ContainsKey("id") && item["id"] != null)
		{
			// The cast expects the id value to be a string; any other type throws
			// InvalidCastException.
			Mixpanel.DistinctID = (string)item["id"];
			
			if (item.ContainsKey("email") && item["email"] != null)
			{
				item["$email"] = item["email"];
				
				item.Remove("email");
			}
			Mixpanel.createProfile(item);
		}
	}

	public void FBInviteFriendsEventResult(int numberOFInvites){
		Mixpanel.SendEvent (GameConstants.FBInviteFriendsEventResult_KEY, new Dictionary<String,object> () {{"Number Of Invites",numberOFInvites}});
	}

	public void FBShareEventResult(string result){
		Mixpanel.SendEvent (GameConstants.FBShareEventResult_KEY, new Dictionary<String,object> () {{"feedback",result}});

	}

	public void FBUserData(string result){
		Mixpanel.SendEvent (GameConstants.FBUserData_KEY, new Dictionary<String,object> () {{"feedback",result}});
	}

	public void FBDisconnectEvent(string result){
		Mixpanel.SendEvent (GameConstants.FBDisconnectEvent_KEY, new Dictionary<String,object> () {{"feedback",result}});
	}

	public void setUserID(string userID){
		Mixpanel.DistinctID = userID;
	}
}
