/*
 * Tests ad, analytics, cloud settings and notification services in the running game, and supplies
 * helpers other test classes reuse. RecordingPlugin records analytics events into a shared list as
 * name:event text, and ConsoleOf returns whatever an action writes to Console.Out. Interstitials
 * and videos are driven through AdsMediator and AdsManager while frames advance, and their
 * callbacks record results, providers and sound state. Other tests use a network that always
 * fails, a local HTTP listener that receives a RemoteJSONPlugin post, first-session and campaign
 * listeners fed by application pauses, and a video offer for an item that can't be paid for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;
using peldador.Adcolony;
using peldador.Admob;
using peldador.Ads;
using peldador.Analytics;
using peldador.AppLovin;
using peldador.Chartboost;
using peldador.Cloud;
using peldador.MedievalToyWars;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Views;
using peldador.NotificationServices;
using peldador.NotificationServices.NativeToolkit;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.tk2d;

namespace Game.Tests
{
  public class ServicesTests
  {
    const int FRAMES_PER_SECOND = 30;

    // Writes down each event it is given, with the plugin's name.
    internal class RecordingPlugin : IAnalyticsPlugin
    {
      readonly string mName;
      readonly List<string> mLog;

      public RecordingPlugin(string name, List<string> log)
      {
        mName = name;
        mLog = log;
      }

      public void LogEvent(string eventName)
      {
        mLog.Add(mName + ":" + eventName);
      }

      /// <summary>
      /// Each parameter is appended as a space, the key, = and the value, in the dictionary's
      /// order, for example test:WatchedVideo Origin=Store.
      /// </summary>
      public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
      {
        var text = mName + ":" + eventName;
        foreach (var parameter in parameters)
        {
          text += " " + parameter.Key + "=" + parameter.Value;
        }
        mLog.Add(text);
      }
    }

    /// <summary>
    /// Console.Out is swapped for a StringWriter only while the action runs. The finally block
    /// restores the previous writer even if the action throws, and Console.Error is not captured.
    /// </summary>
    internal static string ConsoleOf(Action action)
    {
      var output = new StringWriter();
      var standard = Console.Out;
      Console.SetOut(output);
      try
      {
        action();
      }
      finally
      {
        Console.SetOut(standard);
      }
      return output.ToString();
    }

    [Fact]
    public void InterstitialAfterTheCooldownClosesWithoutAClickAndHoldsTheNextOne()
    {
      GameRun.Start();
      bool called = false;
      // Neither the request at start nor the one made 59 seconds later (59 * 30 = 1770 frames)
      // calls its callback.
      AdsMediator.Instance.ShowInterstitial((result, provider) => called = true);
      Engine.RunFrames(59 * FRAMES_PER_SECOND);
      AdsMediator.Instance.ShowInterstitial((result, provider) => called = true);
      Assert.False(called);

      // Two more seconds take the total past 60 seconds, and the next request is shown.
      Engine.RunFrames(2 * FRAMES_PER_SECOND);
      InterstitialResult shown = null;
      Type shownBy = null;
      float lowestTimeScale = 1f;
      AdsMediator.Instance.ShowInterstitial((result, provider) => { shown = result; shownBy = provider; });
      Assert.True(AdsMediator.Instance.IsShowingInterstitial);
      // The lowest time scale seen over five frames shows the game was stopped at 0 while the ad
      // was up, and the scale is back to 1 once it has closed.
      for (int i = 0; i < 5; i++)
      {
        Engine.RunFrames(1);
        lowestTimeScale = Math.Min(lowestTimeScale, Time.timeScale);
      }
      Assert.True(shown.Success);
      Assert.False(shown.Clicked);
      Assert.Equal(typeof(AdMobProvider), shownBy);
      Assert.Equal(0f, lowestTimeScale);
      Assert.Equal(1f, Time.timeScale);
      Assert.False(AdsMediator.Instance.IsShowingInterstitial);

      // A request right after a shown ad is held; after another 60 seconds one is shown again.
      shown = null;
      AdsMediator.Instance.ShowInterstitial((result, provider) => shown = result);
      Engine.RunFrames(5);
      Assert.Null(shown);
      Engine.RunFrames(60 * FRAMES_PER_SECOND);
      AdsMediator.Instance.ShowInterstitial((result, provider) => shown = result);
      Engine.RunFrames(5);
      Assert.True(shown.Success);
    }

    // An interstitial network whose every load fails.
    class FailingNetwork : IInterstitialNetwork
    {
      public int Initializations;
      public event Action OnCloseInterstitial;
      public event Action OnFailToGetInterstitialAd;
      public void Initialize() { Initializations++; }
      /// <summary>
      /// Every cache attempt raises the failure event immediately.
      /// </summary>
      public void CacheInterstitial(string information, bool isTesting) { OnFailToGetInterstitialAd(); }
      public void ShowInterstitial(string information, bool isTesting) { }
    }

    [Fact]
    public void TheInterstitialNetworkIsInitializedAgainOnceItsLoadsFailTheRetryCount()
    {
      // No GameRun is started; the manager gets the network and a retry count of 2 directly. Two
      // failed loads, matching that count, bring the initialization count from 1 to 2.
      var network = new FailingNetwork();
      InterstitialManager.Initialize(network, 2);
      InterstitialManager.CacheInterstitial();
      Assert.Equal(1, network.Initializations);
      InterstitialManager.CacheInterstitial();
      Assert.Equal(2, network.Initializations);
    }

    [Fact]
    public void AVideoClosedBeforeItsRewardIsUnwatchedAndAClickWithNoInterstitialIsIgnored()
    {
      GameRun.Start();
      // The mediator's private provider list is read by reflection so the AppLovin and Chartboost
      // providers can be called directly.
      var providers = (List<IVideoProvider>)typeof(AdsMediator).GetField("mVideoProvidersArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdsMediator.Instance);
      var appLovinListener = GameObject.Find("AppLovinEventListener");
      var errors = new StringWriter();
      var standardError = Console.Error;
      // Standard error is captured around a CLICKED event sent while no interstitial is showing,
      // and the empty capture shows the event is ignored without an error.
      Console.SetError(errors);
      appLovinListener.SendMessage("onAppLovinEventReceived", "CLICKED");
      Console.SetError(standardError);
      Assert.Equal("", errors.ToString());

      var watched = new List<bool>();
      // AppLovin is stopped by a VIDEOSTOPPED event and Chartboost by calling its private static
      // close handler, both before any reward, so each reports false.
      providers.Find(provider => provider is AppLovinProvider).ShowVideo(result => watched.Add(result.Success));
      appLovinListener.SendMessage("onAppLovinEventReceived", "VIDEOSTOPPED");
      providers.Find(provider => provider is ChartboostProvider).ShowVideo(result => watched.Add(result.Success));
      ((Action<ChartboostSDK.CBLocation>)typeof(ChartboostSDK.Chartboost).GetField("didCloseRewardedVideo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))(ChartboostSDK.CBLocation.Default);
      Engine.RunFrames(5);
      Assert.Equal(new[] { false, false }, watched);
    }

    [Fact]
    public void RewardedVideoReportsSuccessMutesWhileShownAndLogsTheScenario()
    {
      GameRun.Start();
      var log = new List<string>();
      AnalyticsManager.Initialize(new RecordingPlugin("test", log));
      // In a fresh run video and internet start out available.
      Assert.True(AdsManager.IsVideoAndInternetAvailable());

      VideoResult watched = null;
      Type watchedOn = null;
      bool mutedDuring = false;
      // The callback samples SoundManager.IsMuted when the result arrives. This shows sound is
      // muted while the video shows and unmuted afterwards.
      AdsManager.TryShowVideo(VideoScenario.Store, (result, provider) => { watched = result; watchedOn = provider; mutedDuring = SoundManager.IsMuted(); });
      Engine.RunFrames(5);

      Assert.True(watched.Success);
      Assert.Equal(typeof(AdColonyProvider), watchedOn);
      Assert.True(mutedDuring);
      Assert.False(SoundManager.IsMuted());
      Assert.False(AdsMediator.Instance.IsShowingVideo);
      // Exactly one event is logged, carrying the scenario as its Origin parameter.
      Assert.Equal(new[] { "test:WatchedVideo Origin=Store" }, log);
    }

    [Fact]
    public void VideoSlotsAllowThreeVideosAWindowAcrossRuns()
    {
      GameRun.Start();
      int watched = 0;
      // Four attempts give three videos and the fourth is refused. The used slots are saved, so
      // availability stays false after a restart that keeps saves.
      for (int i = 0; i < 4; i++)
      {
        AdsManager.TryShowVideo(VideoScenario.Skip, (result, provider) => watched++);
        Engine.RunFrames(5);
      }
      Assert.Equal(3, watched);
      Assert.False(AdsManager.IsVideoAndInternetAvailable());

      Engine.PlayerPrefsPath = Engine.PlayerPrefsPath;
      GameRun.Start(keepSaves: true);
      Assert.False(AdsManager.IsVideoAndInternetAvailable());
    }

    [Fact]
    public void EventsReachEveryPluginInOrderWithTheirParameters()
    {
      GameRun.Start();
      var log = new List<string>();
      AnalyticsManager.Initialize(new RecordingPlugin("first", log), new RecordingPlugin("second", log));

      // Each event reaches the plugins in the order they were given. The console carries each
      // event with its parameters, and an event without parameters ends right after PARAMETERS:.
      var console = ConsoleOf(() =>
      {
        AnalyticsController.LogEventWithParameters(new DroppedADiamondChest(true));
        AnalyticsController.LogEventWithParameters(new OpenedEndgamePopUp(OpenedEndgamePopUp.Options.Rate));
        AnalyticsManager.LogEvent("Plain");
      });

      Assert.Equal(new[] {
        "first:DroppedADiamondChest Caught=True", "second:DroppedADiamondChest Caught=True",
        "first:OpenedEndgamePopUp Option=Rate", "second:OpenedEndgamePopUp Option=Rate",
        "first:Plain", "second:Plain" }, log);
      Assert.Contains("ANALYTICS:EVENT:DroppedADiamondChest:PARAMETERS:Caught=True\n", console);
      Assert.Contains("ANALYTICS:EVENT:Plain:PARAMETERS:\n", console);
      Assert.Contains("Flurry.logEvent: DroppedADiamondChest Caught=True", console);
    }

    [Fact]
    public void RemoteJSONPluginPostsEachEventAndReportsAnError()
    {
      GameRun.Start();
      // Binding a TcpListener to port 0 lets the system pick a free port. The port is read and
      // released so HttpListener can use it, and the prefix ends with the trailing slash that
      // HttpListener prefixes require.
      var port = new TcpListener(IPAddress.Loopback, 0);
      port.Start();
      var url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/events/";
      port.Stop();
      using (var server = new HttpListener())
      {
        server.Prefixes.Add(url);
        server.Start();
        // The context is awaited before the event is logged, so the post is caught.
        var request = server.GetContextAsync();
        // The plugin runs its request as a coroutine on AdsMediator, so frames must run before the
        // response is handled; 1.5f is what is sent as appVersion.
        var plugin = new RemoteJSONPlugin(url, AdsMediator.Instance.StartCoroutine, 1.5f);
        string error = null;
        plugin.OnError += message => error = message;
        AnalyticsManager.Initialize(plugin);

        AnalyticsController.LogEventWithParameters(new DroppedADiamondChest(false));
        Assert.True(request.Wait(10000));
        string body = new StreamReader(request.Result.Request.InputStream).ReadToEnd();
        // Answering with 500 sends the plugin down its error path. The loop runs at most 500
        // frames with 10 ms sleeps, about 5 seconds, stopping as soon as OnError sets error.
        request.Result.Response.StatusCode = 500;
        request.Result.Response.Close();
        for (int i = 0; i < 500 && error == null; i++)
        {
          Engine.RunFrames(1);
          System.Threading.Thread.Sleep(10);
        }

        Assert.Equal("POST", request.Result.Request.HttpMethod);
        var fields = new Dictionary<string, string>();
        // The body is form encoded: it is split into & pairs and = halves, and each value is
        // unescaped.
        foreach (var field in body.Split('&'))
        {
          var pair = field.Split('=');
          fields[pair[0]] = Uri.UnescapeDataString(pair[1]);
        }
        Assert.Equal("1", fields["hasParameters"]);
        Assert.Equal("{\"eventName\":\"DroppedADiamondChest\",\"eventParameters\":{\"Caught\":\"False\"}}", fields["jsonObject"]);
        Assert.Equal("1.5", fields["appVersion"]);
        Assert.Equal(SystemInfo.deviceModel, fields["deviceModel"]);
        Assert.StartsWith("500", error);
      }
    }

    [Fact]
    public void CloudSettingsHoldTheDefaultsAcrossScenes()
    {
      GameRun.Start();
      Engine.LoadScene(Scenes.Map.ToString());
      // After the Map scene loads, the settings manager object still exists and still holds the
      // hardcoded defaults.
      Assert.IsType<HardcodedSettingsObject>(ExternalSettingsManager.Instance.SettingsObject);
      Assert.NotNull(GameObject.Find("ExternalSettingsManager"));
    }

    [Fact]
    public void ScheduledNotificationsAreListedUntilCancelledOrCleared()
    {
      // No GameRun is started; the service keeps its own list of scheduled payloads.
      var service = new NativeToolkitNotificationsService();
      var first = new LocalNotificationPayload { fireDate = DateTime.Now.AddMinutes(90), alertTitle = "Mine", soundName = "bell.wav" };
      var second = new LocalNotificationPayload { fireDate = DateTime.Now.AddSeconds(90), alertTitle = "Gift" };
      var console = ConsoleOf(() =>
      {
        service.ScheduleLocalNotification(first);
        service.ScheduleLocalNotification(second);
      });
      // The output numbers each payload in scheduling order and gives its time to fire in minutes:
      // 90 min for the first, while the second's 90 seconds is shown as 2 min.
      Assert.Contains("ScheduleLocalNotification: 0 in 90 min: Mine", console);
      Assert.Contains("ScheduleLocalNotification: 1 in 2 min: Gift", console);

      // Cancelling removes only that payload, and clearing empties the list.
      service.CancelLocalNotification(first);
      Assert.Equal(new[] { second }, service.ScheduledLocalNotifications);
      service.ClearLocalNotifications();
      Assert.Empty(service.ScheduledLocalNotifications);
    }

    /// <summary>
    /// Loads the Map scene, gives it one frame, then taps the flag view the map returns for that
    /// level.
    /// </summary>
    static void TapOnMapFlag(LevelIdentification level)
    {
      Engine.LoadScene(Scenes.Map.ToString());
      Engine.RunFrames(1);
      ViewsTests.TapOn(UnityEngine.Object.FindObjectOfType<BaseMapView>()[level].gameObject);
    }

    [Fact]
    public void TheFirstSessionIsReportedOnceWithItsSecondsButNotForAnAdOrInALaterRun()
    {
      GameRun.Start();
      var log = new List<string>();
      AnalyticsManager.Initialize(new RecordingPlugin("test", log));
      // Three seconds of play before the first level opens give the value Seconds=3.
      Engine.RunFrames(3 * FRAMES_PER_SECOND);
      AdsManager.TryShowVideo(VideoScenario.Store, (result, provider) => { });
      Engine.RunFrames(1);
      Assert.True(AdsMediator.Instance.IsShowingVideo);
      // The pause while a video is showing is not reported. Opening level 0-0-0 is reported once,
      // and the pause after it adds no further entry.
      Engine.PauseApplication(true);
      Engine.RunFrames(10);
      TapOnMapFlag(new LevelIdentification(0, 0, 0));
      Engine.PauseApplication(true);
      Assert.Equal(new[] { "test:FirstSessionClosedTheGameOrOpenedFirstLevel Action=OpenedFirstLevel Seconds=3" }, log.FindAll(e => e.Contains("FirstSession")));

      // In a later run that keeps saves, no first-session listener is created.
      GameRun.Start(keepSaves: true);
      Assert.Null(UnityEngine.Object.FindObjectOfType<FirstSessionClosedTheGameOrOpenedFirstLevelListener>());

      // In a fresh run paused twice without opening a level, ClosedTheGame is reported once, with
      // 3 seconds.
      GameRun.Start();
      log.Clear();
      AnalyticsManager.Initialize(new RecordingPlugin("test", log));
      Engine.RunFrames(3 * FRAMES_PER_SECOND);
      Engine.PauseApplication(true);
      Engine.PauseApplication(true);
      Assert.Equal(new[] { "test:FirstSessionClosedTheGameOrOpenedFirstLevel Action=ClosedTheGame Seconds=3" }, log);
    }

    [Fact]
    public void CampaignAndGateListenersLogEachLevelOpenedAcrossScenesThenOnceWhenTheGameCloses()
    {
      GameRun.Start();
      var log = new List<string>();
      AnalyticsManager.Initialize(new RecordingPlugin("test", log));
      // Each listener logs the level opened with ids joined by underscores, such as 0_6_1. Across
      // the two application pauses that follow, each logs ClosedTheGame only once.
      FinishedCampaignListener.Create(new LevelIdentification(0, 6, 1));
      UnveiledGateListener.Create(new LevelIdentification(1, 0, 0));
      Engine.RunFrames(3 * FRAMES_PER_SECOND);
      TapOnMapFlag(new LevelIdentification(0, 0, 0));
      Engine.PauseApplication(true);
      Engine.RunFrames(1);
      Engine.PauseApplication(true);
      Assert.Equal(new[] {
        "test:FinishedCampaign FinishedLevel=0_6_1 Action=OpenedLevel OpenedLevel=0_0_0",
        "test:UnveiledGate GateLevel=1_0_0 Action=OpenedLevel OpenedLevel=0_0_0",
        "test:FinishedCampaign FinishedLevel=0_6_1 Action=ClosedTheGame",
        "test:UnveiledGate GateLevel=1_0_0 Action=ClosedTheGame" }, log.FindAll(e => !e.Contains("FirstSession")));
    }

    [Fact]
    public void AVideoOfferedForAnItemGivesTheGemsItLacksOrCancelsWhenDeclined()
    {
      GameRun.Start();
      var log = new List<string>();
      AnalyticsManager.Initialize(new RecordingPlugin("test", log));
      var diamonds = CurrencyManager.Instance.GetCurrency<BaseCurrencyType>("Diamonds");
      // Sets the balance to exactly 3 diamonds.
      diamonds.AddValue(3 - diamonds.Value);
      var closes = new List<bool>();
      // Escape declines the offer: the close callback receives true and the balance stays at 3.
      VideoRewardIntent.Create().ShowWhenCantPay(null, "INSUFICIENT_GEMS_WITH_VIDEO_TEXT", "INTERFACE", "UnlockVideoLock", closes.Add, null);
      Assert.Equal("Not enough gems. Watch a video to get more?", LayerManager.Instance.TopLayer.transform.Find("Text").GetComponent<tk2dTextMesh>().text);
      Engine.PressKey(KeyCode.Escape);
      Engine.RunFrames(2);
      Assert.Equal(new[] { true }, closes);
      Assert.Equal(3f, diamonds.Value);

      VideoRewardIntent.Create().ShowWhenCantPay(null, "INSUFICIENT_GEMS_WITH_VIDEO_TEXT", "INTERFACE", "UnlockVideoLock", closes.Add, null);
      // Tapping Button1 watches the video: the callback receives false and the balance goes from 3
      // to 10. Both the declined and the watched offers are logged with the item name.
      ViewsTests.TapOn(LayerManager.Instance.TopLayer.transform.Find("Button1").gameObject);
      Engine.RunFrames(10);
      Assert.Equal(new[] { true, false }, closes);
      Assert.Equal(10f, diamonds.Value);
      Assert.Contains(log, e => e.StartsWith("test:Video_OfferedTryingToBuy_Question") && e.EndsWith(" WatchedVideo=False ItemName=UnlockVideoLock"));
      Assert.Contains(log, e => e.StartsWith("test:Video_OfferedTryingToBuy_Question") && e.EndsWith(" WatchedVideo=True ItemName=UnlockVideoLock"));
    }

    [Fact]
    public void LimitsReadAsRangesOrOpenEnded()
    {
      // A limit with both ends reads as start-end, and one with no final value reads as the start
      // followed by +.
      Assert.Equal("5-9", new LimitGenerator.Limit { InitialContainingValue = 5, FinalContainingValue = 9 }.ToDefaultString());
      Assert.Equal("10+", new LimitGenerator.Limit { InitialContainingValue = 10 }.ToDefaultString());
    }
  }
}
