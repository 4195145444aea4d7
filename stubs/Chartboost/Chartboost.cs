// Stand-in for Chartboost's Unity SDK (ChartboostSDK): logs each call; a location holds an interstitial or a rewarded video once asked to cache one; a show raises the SDK's events over the next frames (closed without a click; a video completes).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
  public class Chartboost : MonoBehaviour
  {
    private static readonly HashSet<CBLocation> sInterstitials = new HashSet<CBLocation>();
    private static readonly HashSet<CBLocation> sRewardedVideos = new HashSet<CBLocation>();

    /// <summary>
    /// This stub never raises it, so a load failure is never reported; the real SDK raises it when
    /// an ad cannot be loaded.
    /// </summary>
    public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
    public static event Action<CBLocation> didDismissInterstitial;
    public static event Action<CBLocation> didDisplayInterstitial;
    public static event Action<CBLocation> didClickInterstitial;
    public static event Action<CBLocation> didDisplayRewardedVideo;
    public static event Action<CBLocation> didCloseRewardedVideo;
    public static event Action<CBLocation, int> didCompleteRewardedVideo;

    // The SDK object starts empty and keeps itself across scene loads.
    void Awake()
    {
      DontDestroyOnLoad(gameObject);
      sInterstitials.Clear();
      sRewardedVideos.Clear();
    }

    public static bool hasInterstitial(CBLocation location)
    {
      return sInterstitials.Contains(location);
    }

    public static void cacheInterstitial(CBLocation location)
    {
      Debug.Log("Chartboost.cacheInterstitial: " + location);
      sInterstitials.Add(location);
    }

    public static void showInterstitial(CBLocation location)
    {
      Debug.Log("Chartboost.showInterstitial: " + location);
      if (!sInterstitials.Remove(location))
      {
        return;
      }
      NativePlugins.Later(1, () => { if (didDisplayInterstitial != null) didDisplayInterstitial(location); });
      NativePlugins.Later(2, () => { if (didDismissInterstitial != null) didDismissInterstitial(location); });
    }

    public static bool hasRewardedVideo(CBLocation location)
    {
      return sRewardedVideos.Contains(location);
    }

    public static void cacheRewardedVideo(CBLocation location)
    {
      Debug.Log("Chartboost.cacheRewardedVideo: " + location);
      sRewardedVideos.Add(location);
    }

    public static void showRewardedVideo(CBLocation location)
    {
      Debug.Log("Chartboost.showRewardedVideo: " + location);
      if (!sRewardedVideos.Remove(location))
      {
        return;
      }
      NativePlugins.Later(1, () => { if (didDisplayRewardedVideo != null) didDisplayRewardedVideo(location); });
      NativePlugins.Later(2, () => { if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1); });
      NativePlugins.Later(3, () => { if (didCloseRewardedVideo != null) didCloseRewardedVideo(location); });
    }
  }

  public class CBLocation
  {
    public static readonly CBLocation Default = new CBLocation("Default");

    private readonly string mName;

    private CBLocation(string name)
    {
      mName = name;
    }

    public override string ToString()
    {
      return mName;
    }
  }

  public enum CBImpressionError
  {
  }
}
