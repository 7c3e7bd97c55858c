/*
 * Persistent scheduler for reminder notifications. On start it cancels everything pending. Each
 * time the app is paused, it schedules one notification per list entry, including entries set in
 * the inspector and entries added at runtime.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LocalNotifications
{
	public class LocalNotificationManager : MonoBehaviour
	{
		[SerializeField]
		private Texture2D icon;

		[SerializeField]
		private List<LocalNotificationModel> localNotifiactions;

		private static LocalNotificationManager _instance;

		public static LocalNotificationManager SharedInstance
		{
			get
			{
				return _instance;
			}
		}

		private void Awake()
		{
			if (_instance == null)
			{
				_instance = this;
				Object.DontDestroyOnLoad(base.gameObject);
			}
			else
			{
				Object.DestroyImmediate(base.gameObject);
			}
		}

		private void Start()
		{
			Init();
		}

		public void AddLocalNotificationToScheduler(LocalNotificationModel notif)
		{
			// Added entries are scheduled at the next pause, since scheduling reads the list then.
			localNotifiactions.Add(notif);
		}

		/// <summary>
		/// The player is back, so the reminders scheduled before are cancelled.
		/// </summary>
		private void Init()
		{
			NotificationService.CancelAll();
		}

		private void OnApplicationPause(bool isPaused)
		{
			if (isPaused)
			{
				ScheduleNotifications();
			}
		}

		private void ScheduleNotifications()
		{
			for (int i = 0; i < localNotifiactions.Count; i++)
			{
				ScheduledNotification notification = new ScheduledNotification { title = localNotifiactions[i].title, message = localNotifiactions[i].message, delayInSeconds = localNotifiactions[i].timeDelayInSeconds };
				// The large icon is set only when one is assigned. Custom vibration, sound and
				// small icon apply only when the entry opts in, so other entries keep the
				// notification's defaults.
				if (icon != null)
				{
					notification.largeIcon = icon;
				}
				if (localNotifiactions[i].useCustomParams)
				{
					notification.vibrate = localNotifiactions[i].customParams.isVibrationEnabled;
					notification.sound = localNotifiactions[i].customParams.soundName;
					notification.smallIcon = localNotifiactions[i].customParams.iconName;
				}
				NotificationService.Schedule(notification);
			}
		}
	}
}
