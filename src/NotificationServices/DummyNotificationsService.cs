using UnityEngine;

namespace peldador.NotificationServices
{
	/// <summary>
	/// Local notifications service that takes no action in its methods.
	/// </summary>
	public class DummyNotificationsService : INotificationsService
	{
		/// <summary>
		/// Schedules the local notification.
		/// </summary>
		/// <param name="localNotification">Local notification.</param>
		public void ScheduleLocalNotification(LocalNotificationPayload localNotification)
		{
			// Only logs; nothing is stored, so the scheduled list stays empty.
			Debug.Log("DummyNotificationsService:ScheduleLocalNotification:" +  localNotification.fireDate.ToString());
		}

		/// <summary>
		/// Cancels the local notification.
		/// </summary>
		/// <param name="localNotification">Local notification.</param>
		public void CancelLocalNotification(LocalNotificationPayload localNotification)
		{
			// A null payload throws here when fireDate is read.
			Debug.Log("DummyNotificationsService:CancelLocalNotification:" +  localNotification.fireDate.ToString());
		}

		/// <summary>
		/// Clears the local notifications.
		/// </summary>
		public void ClearLocalNotifications()
		{
			Debug.Log("DummyNotificationsService:ClearLocalNotifications");
		}

		/// <summary>
		/// Gets the scheduled local notifications. This method will always return an empty array.
		/// </summary>
		/// <value>The scheduled local notifications.</value>
		public LocalNotificationPayload[] ScheduledLocalNotifications
		{
			get
			{
				// A new empty array is returned on every call, never null.
				return new LocalNotificationPayload[]{};
			}
		}

		/// <summary>
		/// Asks for permissions.
		/// </summary>
		public void AskForPermissions()
		{
			Debug.Log("DummyNotificationsService:AskForPermissions");
		}
			
		/// <summary>
		/// Gets a value indicating whether this instance was launched from local notification.
		/// </summary>
		/// <value><c>true</c> if this instance was launched from local notification; otherwise, <c>false</c>.</value>
		public bool WasLaunchedFromLocalNotification
		{
			get
			{
				// Always false, because nothing is ever scheduled here.
				return false;
			}
		}
	}
}
