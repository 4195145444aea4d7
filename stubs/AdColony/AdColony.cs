// Stand-in for AdColony's Unity plugin (rewarded videos, "V4VC"): logs each call; the configured zones hold a video, and a show plays start, reward and finish over the next frames.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
  public delegate void VideoStartedDelegate();
  public delegate void VideoFinishedDelegate(bool ad_shown);
  public delegate void V4VCResultDelegate(bool success, string name, int amount);

  public static VideoStartedDelegate OnVideoStarted;
  public static VideoFinishedDelegate OnVideoFinished;
  public static V4VCResultDelegate OnV4VCResult;

  private static readonly HashSet<string> sReadyZones = new HashSet<string>();

  // Configuring asks for a video in every zone.
  public static void Configure(string app_version, string app_id, params string[] zone_ids)
  {
    Debug.Log("AdColony.Configure: " + app_version + " " + app_id + " " + string.Join(",", zone_ids));
    sReadyZones.Clear();
    sReadyZones.UnionWith(zone_ids);
  }

  public static bool IsV4VCAvailable(string zone_id)
  {
    return sReadyZones.Contains(zone_id);
  }

  // The zone caches its next video by itself once this one is done.
  public static bool ShowV4VC(bool popup_result, string zone_id)
  {
    Debug.Log("AdColony.ShowV4VC: " + zone_id);
    if (!sReadyZones.Remove(zone_id))
    {
      return false;
    }
    NativePlugins.Later(1, () => { if (OnVideoStarted != null) OnVideoStarted(); });
    NativePlugins.Later(2, () => { if (OnV4VCResult != null) OnV4VCResult(true, "reward", 1); });
    NativePlugins.Later(3, () =>
    {
      sReadyZones.Add(zone_id);
      if (OnVideoFinished != null) OnVideoFinished(true);
    });
    return true;
  }
}
