using System;

namespace peldador.NotificationServices
{
    /// <summary>
    /// A local notification to schedule; payloads are told apart by reference.
    /// </summary>
    public class LocalNotificationPayload
    {
        public DateTime fireDate;
        public string alertTitle;
        public string alertBody;
        public string soundName;
        public string iconPath;
        public string largeIconPath;
    }
}
