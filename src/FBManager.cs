/*
 * Drives the Facebook SDK as a small state machine. Each public request records the API it wants
 * in currentServedAPI, and CallFacebookAPI is re-entered after each asynchronous step until the
 * SDK is initialized and the player is logged in; then the recorded request runs. Init resumes
 * through OnInitCompleteWithLogin, and a fresh login resumes through LoginCallback and then
 * UserInfoCallback. Invite and feed results come back through Callback, which reads
 * currentServedAPI to choose between awarding lives, raising events and reporting to
 * GameStatsManager. Only one request is tracked at a time, so a new call replaces the pending one.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class FBManager
{
    /// <summary>
    /// Request codes stored in currentServedAPI. CallFacebookAPI and Callback both switch on them,
    /// so a new code needs a case in each.
    /// </summary>
    const int FB_LOGIN_API = 0;
    const int INVITE_FRIENDS_API = 1;
    const int POST_TIMELINE_API= 2;
    
    //API Stuff
    public static string keyHash;
    public delegate void FacebookLoginDelegate();
    public static event FacebookLoginDelegate FBLoginEvent;
    
    public delegate void FacebookInviteDelegate();
    public static event FacebookInviteDelegate FBInviteEvent;
    
    public delegate void FacebookCancelInviteDelegate();
    public static event FacebookCancelInviteDelegate FBCancelInviteEvent;
    
    /// <summary>
    /// Persists across the asynchronous init and login steps so the chain can resume the request,
    /// and Callback reads it to interpret the result.
    /// </summary>
    static int currentServedAPI = 0;

    /// <summary>
    /// Set by either init callback. Until then, every request first goes through CallFBInit.
    /// </summary>
    static bool isInit = false;
    
    /// <summary>
    /// Stored by PostTimeline and read later by CallFBFeed, which may run only after the init,
    /// login and user info callbacks have completed.
    /// </summary>
    static string FeedLink = string.Empty;
    static string FeedLinkName = string.Empty;
    static string FeedLinkCaption = string.Empty;
    static string FeedLinkDescription = string.Empty;

    /// <summary>
    /// For this code, the dispatch in CallFacebookAPI has nothing left to do once init and login
    /// have finished.
    /// </summary>
    public static void FBLogin()
    {
        CallFacebookAPI(
                                FB_LOGIN_API
                                );
    }
    
    public static void InviteFriends()
    {
        CallFacebookAPI(
                                INVITE_FRIENDS_API
                                );
    }

    public static void PostTimeline(string PostLink = "", string PostLinkName = "", string PostLinkDescription = "", string PostLinkCaption = "")
    {
        FeedLink = PostLink;
        FeedLinkName = PostLinkName;
        FeedLinkDescription = PostLinkDescription;
        FeedLinkCaption = PostLinkCaption;
        CallFacebookAPI(
                                POST_TIMELINE_API
                                );
    }
    

    static void CallFacebookAPI(int API)
    {
        currentServedAPI = API;
        CallFacebookAPI();
    }
    
    /// <summary>
    /// Each missing prerequisite starts its asynchronous step and returns, and that step's callback
    /// calls back here. For example, a first InviteFriends with no session goes through init, login
    /// and user info, then reaches this method a last time, which runs
    /// CallAppRequestAsFriendSelector.
    /// </summary>
    static void CallFacebookAPI()
    {        
        if (!isInit)
        {
            CallFBInit();
            return;
        }
        
        if (!FB.IsLoggedIn)
        {
            CallFBLogin();
            return;
        }
        
        switch (currentServedAPI)
        {
            case FB_LOGIN_API:

                break;
            case INVITE_FRIENDS_API:
                CallAppRequestAsFriendSelector();
                break;

            case POST_TIMELINE_API:
                CallFBFeed();
                break;
            default:
                OnError("API not supported in the FB manager");
                break;

        }

    }
    
    static void OnError(string errorMsg)
    {
        Debug.Log(errorMsg);
    }
    
    #region CallFBInit
    
    /// <summary>
    /// Init without a pending request: OnInitComplete marks init done and raises FBLoginEvent if a
    /// session exists, but it does not call CallFacebookAPI.
    /// </summary>
    public static void FBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity); 
    }
    
    static void OnInitComplete()
    {
        if (FB.IsLoggedIn)
        {     
            Debug.Log("FB Logged in during Init");
            if (FBLoginEvent != null)
                FBLoginEvent();
        }
        else
        {   
           Debug.Log("FB NOT Logged in during Init");
        }
        isInit = true;
    }

    static void CallFBInit()
    {
        FB.Init(OnInitCompleteWithLogin, OnHideUnity);
    }
    
    static void OnInitCompleteWithLogin()
    {
        // Set before resuming, so the re-entered CallFacebookAPI passes its first check instead of
        // starting init again.
        isInit = true;
        if (FB.IsLoggedIn)
        {     
            Debug.Log("FB Logged in during Init");
            if (FBLoginEvent != null)
                FBLoginEvent();
            // Already logged in: the request that started init is served now.
            CallFacebookAPI();
        }
        else
        {   
           Debug.Log("FB NOT Logged in during Init");
           CallFBLogin();
           return;
        }
    }
    
    static void OnHideUnity(bool unityIsHidden) { }
    
    #endregion
    
    #region CallFBLogin

    static void CallFBLogin()
    {
        // The permissions go to the SDK as one comma-separated string.
        string loginPermissions = "user_friends,email,publish_actions";
        FB.Login(loginPermissions, LoginCallback);
    }

    static void LoginCallback(FBResult result)
    {
        if (CheckForError(result))
        {
            OnError("Error Response: " + result.Error + " result:" + result.Text);
            PersistanceManager.setFBLogin(false);
            return;
        }
        if (!FB.IsLoggedIn)
        {
            OnError("Login cancelled by Player");
            PersistanceManager.setFBLogin(false);
            return;
        }
        // When already logged in at init, OnInitCompleteWithLogin fires this event and serves the
        // request itself; the user info request below runs only on a fresh login.
        if (FBLoginEvent != null)
            FBLoginEvent();
        // UserInfoCallback resumes the pending request, so that request waits for this reply.
        FB.API("/me?fields=id,name,email,location,locale,gender,birthday", Facebook.HttpMethod.GET, UserInfoCallback);
        PersistanceManager.setFBLogin(true);
    }
    #endregion
    #region CallAppRequestAsFriendSelector
    
    static void CallAppRequestAsFriendSelector()
    {

        // Shows only friends who don't use the app. The result arrives at Callback while
        // currentServedAPI is INVITE_FRIENDS_API.
        FB.AppRequest(
            message: GameConstants.GetFBInviteFriendsMessage(),
            filters: "[\"app_non_users\"]",
            excludeIds: null,
            maxRecipients: null,
            data: "{}",
            title: string.Empty,
            callback: Callback
        );
    }
    #endregion
    #region FB.Feed


    static void CallFBFeed()
    {
        // Uses the fields saved by PostTimeline. The result arrives at Callback while
        // currentServedAPI is POST_TIMELINE_API.
        FB.Feed(
           linkCaption: FeedLinkCaption,
           link: FeedLink,
           linkName: FeedLinkName,
           picture: "http://studio.example/game_logo.png",
           linkDescription: FeedLinkDescription,
           callback: Callback
        );

    }

    #endregion
    
    /// <summary>
    /// True when the response has an error or a "cancelled" flag set to true. A text that is no
    /// JSON object carries no flag, so only the error decides then.
    /// </summary>
    static bool CheckForError(FBResult result)
    {
        //check for error
        Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        object DictCancel = null;
        
        bool FBCanceled = false;
        if (dict != null)
            dict.TryGetValue("cancelled", out DictCancel);
        if (DictCancel != null)
        {
            // Example: a Text of {"cancelled":true} with an empty Error makes this method return
            // true.
            FBCanceled = (bool)DictCancel;
        }

        if (! string.IsNullOrEmpty(result.Error) || FBCanceled)
        {
            return true;
        }
        
        return false;
    }
    
    static void Callback(FBResult result)
    {
        if (CheckForError(result))
        {
            OnError("Error Response:\n" + result.Error + " result:" + result.Text);
            // On error, only the invite case raises an event (FBCancelInviteEvent); a failed post
            // is just logged.
            switch (currentServedAPI)
            {
                case FB_LOGIN_API:
                
                    break;
                        
                case INVITE_FRIENDS_API:
                    if(FBCancelInviteEvent != null)
                        FBCancelInviteEvent();
                    break;
                case POST_TIMELINE_API:
                    
                    break;
                
            }
        }
        else
        {
            switch (currentServedAPI)
            {
                case FB_LOGIN_API:
                    GameStatsManager.Instance.FBUserData(result.Text);
                    break;
                        
                case INVITE_FRIENDS_API:
                    // Lives are granted before FBInviteEvent fires, and the same recipient count
                    // is then reported to GameStatsManager.
                    int bonusAwarded = GiveLivesForInvites(result.Text);
                    if(FBInviteEvent != null)
                        FBInviteEvent();
                    GameStatsManager.Instance.FBInviteFriendsEventResult(bonusAwarded);
                    break;
                    
                case POST_TIMELINE_API:

                    GameStatsManager.Instance.FBShareEventResult("FB post: " + result.Text);

                    break;
            }
        }
    }
    
    static void UserInfoCallback(FBResult result)
    {
        //check for error
        if (CheckForError(result))
        {
            OnError("Error Response: " + result.Error + " result:" + result.Text);
            // The login itself succeeded, so the request that triggered it still goes on.
            CallFacebookAPI();
        }
        else
        {
            Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
            if (dict.ContainsKey("location"))
            {
                // Flattens the nested location object to its name: {"location":{"name":"Town"}}
                // becomes "location":"Town" before the dictionary goes to FBUserInfoResult.
                dict["location"] = (string)((Dictionary<string, object>)(dict["location"]))["name"];
            }
            Debug.Log("User Info:");
            foreach(KeyValuePair<string, object> kvp in dict)
            {
                Debug.Log(kvp.Key + "->" + kvp.Value);
            }
            GameStatsManager.Instance.FBUserInfoResult(dict);

            // Call FB API again to complete the initial call
            CallFacebookAPI();            
        }
    }
    
    /// <summary>
    /// Counts the ids in the response's "to" list and grants that many lives. For example, three
    /// ids lead to AddLivesFromFBInvites(3) and a return of 3. A response without "to" grants
    /// nothing and returns 0.
    /// </summary>
    static int GiveLivesForInvites(string result)
    {
        Dictionary<string, object> dict = Facebook.MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;
        object obj = null;
        if (dict.TryGetValue ("to", out obj)) 
        {
            List<object> recipients = obj as List<object>;
            Debug.Log("Invite Result:");
            foreach(object value in recipients)
            {
                Debug.Log(value.ToString());
            }
            LivesController.Instance.AddLivesFromFBInvites(recipients.Count);
            return recipients.Count;           
        }
        return 0;
    }
    
    /// <summary>
    /// Casts the found value to string, or returns an empty string when the key is absent.
    /// </summary>
    static string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict.TryGetValue(key, out value))
        {
            return (string) value;
        }
        else
        {
            return string.Empty;
        }
    }
    
    /// <summary>
    /// Clears the stored login flag along with the SDK session. isInit stays true, so the next
    /// request goes straight to login.
    /// </summary>
    public static void CallFBLogout()
    {
        FB.Logout();
        PersistanceManager.setFBLogin(false);
    }
}
