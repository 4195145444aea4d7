/*
 * Abstracts a notification service: it requests permission, schedules and cancels local
 * notifications by payload, clears them, lists the scheduled ones, and reports whether launch came
 * from one.
 */
namespace peldador.NotificationServices
{
    public interface INotificationsService
    {
        void AskForPermissions();
        
        // Local Notifications
        void ScheduleLocalNotification(LocalNotificationPayload localNotification);
        void CancelLocalNotification(LocalNotificationPayload localNotification);
        void ClearLocalNotifications();
        LocalNotificationPayload[] ScheduledLocalNotifications { get; }
        bool WasLaunchedFromLocalNotification { get; }
    }
}
