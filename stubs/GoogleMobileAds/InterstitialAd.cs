// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an interstitial that holds an ad once loaded; a show opens and closes it over the next frames, without a click.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
  public class InterstitialAd
  {
    private readonly string mAdUnitId;
    private bool mLoaded;

    public event EventHandler<EventArgs> AdOpened;
    public event EventHandler<EventArgs> AdClosed;
    public event EventHandler<EventArgs> AdLeftApplication;
    public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

    public InterstitialAd(string adUnitId)
    {
      mAdUnitId = adUnitId;
    }

    public bool IsLoaded()
    {
      return mLoaded;
    }

    public void LoadAd(AdRequest request)
    {
      Debug.Log("InterstitialAd.LoadAd: " + mAdUnitId);
      mLoaded = true;
    }

    public void Show()
    {
      Debug.Log("InterstitialAd.Show: " + mAdUnitId);
      if (!mLoaded)
      {
        return;
      }
      mLoaded = false;
      NativePlugins.Later(1, () => { if (AdOpened != null) AdOpened(this, EventArgs.Empty); });
      NativePlugins.Later(2, () => { if (AdClosed != null) AdClosed(this, EventArgs.Empty); });
    }
  }

  public class AdRequest
  {
    public class Builder
    {
      public AdRequest Build()
      {
        return new AdRequest();
      }
    }
  }

  public class AdFailedToLoadEventArgs : EventArgs
  {
  }
}
