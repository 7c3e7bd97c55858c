// Stand-in for the phone's notification service: it is not rebuilt. It keeps and prints each
// reminder scheduled, and cancels them all.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScheduledNotification
{
	public string title;

	public string message;

	public int delayInSeconds;

	public Texture2D largeIcon;

	public bool? vibrate;

	public string sound;

	public string smallIcon;
}

public static class NotificationService
{
	public static List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

	public static void Schedule(ScheduledNotification notification)
	{
		scheduled.Add(notification);
		Console.WriteLine("Notification \"" + notification.title + "\" \"" + notification.message + "\" in " + notification.delayInSeconds + " s" + (notification.largeIcon == null ? "" : ", large icon " + notification.largeIcon.name) + (notification.vibrate == null ? "" : ", vibrate " + notification.vibrate + ", sound " + notification.sound + ", small icon " + notification.smallIcon));
	}

	public static void CancelAll()
	{
		scheduled.Clear();
		Console.WriteLine("Notifications cancelled");
	}
}
