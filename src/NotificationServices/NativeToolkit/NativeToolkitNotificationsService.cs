using System;
using System.Collections.Generic;
using UnityEngine;
using peldador.Utils;

namespace peldador.NotificationServices.NativeToolkit
{
	/// <summary>
	/// Notifications service that uses the native toolkit.
	/// </summary>
	public class NativeToolkitNotificationsService : INotificationsService
	{
		/// <summary>
		/// The default sound represented as a string.
		/// </summary>
		private const string DEFAULT_SOUND = "";

		/// <summary>
		/// The current identifier for the notifications.
		/// </summary>
		private int mCurrentId;

		/// <summary>
		/// The notifications.
		/// </summary>
		private Dictionary<int, LocalNotificationPayload> mNotifications = new Dictionary<int, LocalNotificationPayload>();
			
		/// <summary>
		/// Asks for permissions.
		/// </summary>
		public void AskForPermissions()
		{
			/*
			 * No-op, because on Android, notifications don't require special permissions.
			 */
		}

		/// <summary>
		/// Schedules the local notification.
		/// </summary>
		/// <param name="localNotification">Local notification.</param>
		public void ScheduleLocalNotification(LocalNotificationPayload localNotification)
		{
			// Get the current date
			DateTime currentDate = DateTime.Now;
			// Empty means no custom sound is requested.
			string soundName = String.Empty;

			if (!string.IsNullOrEmpty(localNotification.soundName))
            {
                // The sound is passed without its file extension.
                soundName = localNotification.soundName.RemoveExtension();
            }

			// Uses local time, so fireDate should be local too.
			TimeSpan differenceBetweenNowAndFireTime = localNotification.fireDate.Subtract(currentDate);
			// Minutes are rounded up, for example 90 seconds becomes 2 minutes. A past fire date
			// gives zero or a negative value.
			global::NativeToolkit.ScheduleLocalNotification(localNotification.alertTitle, localNotification.alertBody, this.mCurrentId, (int)Math.Ceiling(differenceBetweenNowAndFireTime.TotalMinutes), soundName, false, localNotification.iconPath, localNotification.largeIconPath);

			// Add this notification to the list of notifications
			this.mNotifications.Add(this.mCurrentId, localNotification);
			// Ids only increase and are never reused within this instance. They restart at 0 for
			// each new instance.
			this.mCurrentId++;
		}

		/// <summary>
		/// Cancels the local notification.
		/// </summary>
		/// <param name="localNotification">Local notification.</param>
		public void CancelLocalNotification(LocalNotificationPayload localNotification)
		{
			// Matching uses Equals on the payload, so only the first equal payload is cancelled.
			int? targetNotificationId = null;
			foreach (var notificationId in mNotifications.Keys)
			{
				if (mNotifications[notificationId].Equals(localNotification))
				{
					targetNotificationId = notificationId;

					// Clear local notification
					global::NativeToolkit.ClearLocalNotification(notificationId);
					// The loop stops right after the match. The dictionary is changed only after
					// the loop, because removing while enumerating would throw.
					break;
				}
			}

			if (targetNotificationId != null)
			{
				// Only the matched entry is removed. Nothing happens if no payload matched.
				this.mNotifications.Remove(targetNotificationId.Value);
			}
		}

		/// <summary>
		/// Clears the local notifications.
		/// </summary>
		public void ClearLocalNotifications()
		{
			// Clears the native notifications and the local list of them.
			global::NativeToolkit.ClearAllLocalNotifications();
			this.mNotifications.Clear();
		}

		/// <summary>
		/// Gets the scheduled local notifications.
		/// </summary>
		/// <value>The scheduled local notifications.</value>
		public LocalNotificationPayload[] ScheduledLocalNotifications
		{
			get
			{
				// Returns a fresh copy each call, so callers cannot change the stored set; the
				// order is not guaranteed.
				return new List<LocalNotificationPayload>(this.mNotifications.Values).ToArray();
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance was launched from local notification.
		/// </summary>
		/// <value><c>true</c> if this instance was launched from local notification; otherwise, <c>false</c>.</value>
		public bool WasLaunchedFromLocalNotification
		{
			get
			{
				return global::NativeToolkit.WasLaunchedFromNotification();
			}
		}
	}
}
