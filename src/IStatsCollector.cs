/*
 * Declares analytics callbacks for app lifecycle, pages, level start, death and finish, purchases
 * and feedback, and for Facebook connect, invite and share actions with their results, plus a
 * setter for the user ID.
 */
using System.Collections.Generic;

public interface IStatsCollector 
{
    void OpenGameEvent();
    void OpenPageEvent(string pageId);
    void ExitApplicationEvent();
    void StartLevelEvent(int levelNumber);
    void DeathEvent();
    void FinishLevelEvent(int levelNumber);
  void GoodsPurchasedEvent(Dictionary<string, object> item);
  void SendUsFeedback(string feedbackString);
  void FBConnectEvent();
  void FBInviteFriendsEvent();
  void FBShareEvent();
  void FBUserInfoResult(Dictionary<string, object> results);
  void FBInviteFriendsEventResult(int numberOFInvites);
  void FBShareEventResult(string result);
  void FBUserData(string result);
  void FBDisconnectEvent(string result);
  void setUserID(string userID);
}
