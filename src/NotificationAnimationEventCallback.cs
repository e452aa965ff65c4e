/*
 * Lets a component on the notification object deactivate the window through CloseNotification.
 */
using UnityEngine;

public class NotificationAnimationEventCallback : MonoBehaviour
{
	public void CloseNotififcationWindow()
	{
		UINotificationManager.instance.CloseNotification();
	}
}
