/*
 * Inspector-editable settings for one reminder; customParams apply only when useCustomParams is
 * set.
 */
using System;
using UnityEngine;

namespace LocalNotifications
{
	[Serializable]
	public class LocalNotificationModel
	{
		public string title;

		public string message;

		public int timeDelayInSeconds;

		[Header("Customize Local Notification")]
		public bool useCustomParams;

		public LocalNotificationSettings customParams;
	}
}
