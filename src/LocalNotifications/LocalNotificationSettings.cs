/*
 * Optional per-notification extras read when an entry opts in: a vibration flag, plus sound and
 * small-icon resource names given as strings.
 */
using System;
using UnityEngine;

namespace LocalNotifications
{
	[Serializable]
	public class LocalNotificationSettings
	{
		public bool isVibrationEnabled;

		[Tooltip("All icons and sound for local notifications should be saved in Plugins/Android/AN_Res/res/drawable and Plugins/Android/AN_Res/res/raw accordingly.")]
		public string soundName;

		[Tooltip("All icons and sound for local notifications should be saved in Plugins/Android/AN_Res/res/drawable and Plugins/Android/AN_Res/res/raw accordingly.")]
		public string iconName;
	}
}
