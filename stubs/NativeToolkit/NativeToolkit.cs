// Stand-in for Native Toolkit's local notifications: logs what is scheduled and cleared; the game is never launched from a notification.
using UnityEngine;

public static class NativeToolkit
{
  public static void ScheduleLocalNotification(string title, string message, int id, int delayInMinutes, string sound, bool vibrate, string smallIcon, string largeIcon)
  {
    Debug.Log("NativeToolkit.ScheduleLocalNotification: " + id + " in " + delayInMinutes + " min: " + title + ": " + message);
  }

  public static void ClearLocalNotification(int id)
  {
    Debug.Log("NativeToolkit.ClearLocalNotification: " + id);
  }

  public static void ClearAllLocalNotifications()
  {
    Debug.Log("NativeToolkit.ClearAllLocalNotifications");
  }

  public static bool WasLaunchedFromNotification()
  {
    return false;
  }
}
