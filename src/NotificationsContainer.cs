/*
 * First-in, first-out queue of notification items, each pairing a reason with the transform it
 * concerns. GetNextNotification returns null rather than throwing when the queue is empty.
 * ResetNotifications and ClearQueue both empty it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotificationsContainer 
{
	Queue<NotificationItem> notificationsQueue = new Queue<NotificationItem>();
	
	public NotificationsContainer () 
	{
		
	}
	
	public void QueueNotification(GameConstants.NotificationReason reason, Transform objectTransform)
	{
		NotificationItem item = new NotificationItem(reason,objectTransform);
		notificationsQueue.Enqueue(item);
	}
	
	public NotificationItem GetNextNotification()
	{
		if(notificationsQueue.Count > 0)
		{
			return notificationsQueue.Dequeue();
		}
		return null;
	}
	
	public void ResetNotifications()
	{
		ClearQueue();
	}
	
	public void ClearQueue()
	{
		notificationsQueue.Clear();
	}
	
	public bool ShouldShow()
	{
		// True when at least one item is queued; ToArray copies the whole queue just to read its
		// length.
		return notificationsQueue.ToArray().Length > 0;
	}
	
	public class NotificationItem
	{
		public GameConstants.NotificationReason reason;
		public Transform notificationObject;
		public bool Displayed = false;
		
		public NotificationItem(GameConstants.NotificationReason reason, Transform objectTransform)
		{
			this.reason = reason;
			this.notificationObject = objectTransform;
		}
	}
}
