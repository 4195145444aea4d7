// Stand-in for Prime31's Flurry Analytics plugin (Prime31.FlurryAnalytics): logs the session and each event with its parameters.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
  public static class FlurryAnalytics
  {
    /// <summary>
    /// enableCrashReporting is ignored here; the plugin turns on Flurry crash reporting with it.
    /// </summary>
    public static void startSession(string apiKey, bool enableCrashReporting)
    {
      Debug.Log("Flurry.startSession: " + apiKey);
    }

    public static void logEvent(string eventName, bool isTimed)
    {
      Debug.Log("Flurry.logEvent: " + eventName + (isTimed ? " (timed)" : ""));
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
      Debug.Log("Flurry.logEvent: " + eventName + Text(parameters) + (isTimed ? " (timed)" : ""));
    }

    public static void endTimedEvent(string eventName)
    {
      Debug.Log("Flurry.endTimedEvent: " + eventName);
    }

    public static void endTimedEvent(string eventName, Dictionary<string, string> parameters)
    {
      Debug.Log("Flurry.endTimedEvent: " + eventName + Text(parameters));
    }

    private static string Text(Dictionary<string, string> parameters)
    {
      string text = "";
      foreach (KeyValuePair<string, string> parameter in parameters)
      {
        text += " " + parameter.Key + "=" + parameter.Value;
      }
      return text;
    }
  }
}
