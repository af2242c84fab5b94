/*
 * Shows queued notifications one at a time. QueueNotification adds to a lazily created container.
 * Update starts the display when the queue is non-empty and nothing is showing.
 * GetAndDisplayNextNotification dequeues one item, plays a medal sound for its object's race
 * position and opens the notification panel. isShowing is cleared only when a call to
 * GetAndDisplayNextNotification finds the queue empty, so that call must be repeated after each
 * notification.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour 
{
	NotificationsContainer notificationContainer;
	bool isShowing = false;
	
	public AudioClip notificationAppearClip;
	
	void Update()
	{
		if(GetNotificationsContainer().ShouldShow() && isShowing == false)
		{
			isShowing = true;
			GetAndDisplayNextNotification();
		}
	}
	
	/// <summary>
	/// The container is created on first use, so callers never see it null.
	/// </summary>
	NotificationsContainer GetNotificationsContainer()
	{
		if(notificationContainer == null)
		{
			notificationContainer = new NotificationsContainer();
		}
		return notificationContainer;
	}
	
	public void ResetNotificationsManager()
	{
		GetNotificationsContainer().ResetNotifications();
	}
	
	/// <summary>
	/// Clears only the queue; isShowing and any panel already open are left as they are.
	/// </summary>
	public void ForceStopNotifications()
	{
		GetNotificationsContainer().ResetNotifications();
	}
	
	public void QueueNotification(GameConstants.NotificationReason reason, Transform objectTransform)
	{
		GetNotificationsContainer().QueueNotification(reason,objectTransform);
	}
	
	public bool GetAndDisplayNextNotification()
	{
		NotificationsContainer.NotificationItem item = GetNotificationsContainer().GetNextNotification();
		if(item != null)
		{
			HandleNotificationsForWinners(item);
			LevelManager.Instance.Menus.ShowNotificationPanel(item.reason,item.notificationObject);
			return true;
		}
		
		isShowing = false;
		
		return false;
	}
	
	void HandleNotificationsForWinners(NotificationsContainer.NotificationItem item)
	{
		// Only objects carrying a MoveableEntity get a sound. Race positions 1 to 5 map to the
		// five medal sounds, and any other position plays nothing.
		MoveableEntity mvNotificationObject = item.notificationObject.GetComponent<MoveableEntity>();
		if(mvNotificationObject != null)
		{
			int racePos = mvNotificationObject.racePosition;
			switch(racePos)
			{
			case 1 :
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_FIRST);
				break;
			case 2 :
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_SECOND);
				break;
			case 3 :
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_THIRD);
				break;
			case 4 :
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_FORTH);
				break;
			case 5 :
				AudioManager.PlaySoundEvent(GameConstants.GAME_SOUNDS.MEDAL_FIFTH);
				break;
			}
		}
	}
}
