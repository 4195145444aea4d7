// Stand-in for AppLovin's Unity plugin: logs each call; holds an interstitial or a rewarded video once asked to preload one; a show sends the SDK's event strings to the listener object over the next frames.
using UnityEngine;

/// <summary>
/// Logs calls and keeps one flag per ad kind, set by preloading and cleared by InitializeSdk or a
/// show; a show queues event strings, one per frame, to the listener named when it is shown.
/// </summary>
public static class AppLovin
{
  private const string EVENT_METHOD = "onAppLovinEventReceived";

  private static string sListenerName;
  private static bool sInterstitialLoaded;
  private static bool sRewardedLoaded;

  public static void SetSdkKey(string sdkKey)
  {
    Debug.Log("AppLovin.SetSdkKey: " + sdkKey);
  }

  public static void InitializeSdk()
  {
    Debug.Log("AppLovin.InitializeSdk");
    sInterstitialLoaded = false;
    sRewardedLoaded = false;
  }

  public static void SetUnityAdListener(string gameObjectToNotify)
  {
    sListenerName = gameObjectToNotify;
  }

  public static bool HasPreloadedInterstitial()
  {
    return sInterstitialLoaded;
  }

  public static void PreloadInterstitial()
  {
    Debug.Log("AppLovin.PreloadInterstitial");
    sInterstitialLoaded = true;
  }

  public static void ShowInterstitial()
  {
    Debug.Log("AppLovin.ShowInterstitial");
    if (!sInterstitialLoaded)
    {
      return;
    }
    sInterstitialLoaded = false;
    Send(1, "DISPLAYEDINTER");
    Send(2, "HIDDENINTER");
  }

  public static bool IsIncentInterstitialReady()
  {
    return sRewardedLoaded;
  }

  public static void LoadRewardedInterstitial()
  {
    Debug.Log("AppLovin.LoadRewardedInterstitial");
    sRewardedLoaded = true;
  }

  public static void ShowRewardedInterstitial()
  {
    Debug.Log("AppLovin.ShowRewardedInterstitial");
    if (!sRewardedLoaded)
    {
      return;
    }
    sRewardedLoaded = false;
    Send(1, "VIDEOBEGAN");
    Send(2, "REWARDAPPROVED");
    Send(3, "VIDEOSTOPPED");
  }

  private static void Send(int frames, string eventName)
  {
    string listener = sListenerName;
    NativePlugins.Later(frames, () => NativePlugins.SendMessage(listener, EVENT_METHOD, eventName));
  }
}
