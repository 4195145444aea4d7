/*
 * Builds every shared service in a fixed order when the boot scene wakes, then moves on to the
 * splash scene. Awake opens the persistent store first, because later steps such as the video
 * cooldown manager and the saved flags read it. It then sets up the schedulers, game databases and
 * currency. Next it parses the services settings into a dictionary that feeds analytics, ads and
 * the cloud, and it ends with sound, localization and the review link. Start runs after the Awake
 * calls of the scene's objects, so the splash loads with these services ready.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using peldador.Adcolony;
using peldador.Admob;
using peldador.Ads;
using peldador.Analytics;
using peldador.AppLovin;
using peldador.Chartboost;
using peldador.Cloud;
using peldador.Flurry;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Databases;
using peldador.MedievalToyWars.Finance.Shopping;
using peldador.MedievalToyWars.Levels;
using peldador.NewToyWars;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Map;
using peldador.NewToyWars.Messaging;
using peldador.M2HLocalization;
using peldador.Utils;
using peldador.Utils.Review;
using peldador.Utils.UpdateSystem;

namespace peldador.MedievalToyWars
{
  /// <summary>
  /// The one object of the Boot scene: creates the game's services, then loads the splash.
  /// </summary>
  public class BootLoader : MonoBehaviour
  {
    /// <summary>
    /// The save key and vector, one a line.
    /// </summary>
    private const string PERSISTENCE_SETTINGS = "Settings/Persistence";
    /// <summary>
    /// The analytics, ads and cloud settings, one "key=value" a line.
    /// </summary>
    private const string SERVICES_SETTINGS = "Settings/Services";
    /// <summary>
    /// The store's review page.
    /// </summary>
    private const string REVIEW_URL_SETTINGS = "Settings/ReviewUrl";

    void Awake()
    {
      // The first text line is the key and the second the vector; Trim strips a trailing carriage
      // return, and a file with fewer than two lines throws IndexOutOfRangeException.
      var persistenceSettings = Resources.Load<TextAsset>(PERSISTENCE_SETTINGS).text.Split('\n');
      PersistenceBridge.Initialize(persistenceSettings[0].Trim(), persistenceSettings[1].Trim(), null);
      BundleIdentifierDatabase.Initialize();
      new UpdateSystemManager<float>(new SaveVersionFetcher()).RunUpdates();

      GameTimeScheduler.Create();
      NextFrameScheduler.Create();

      MapElementsDatabase.Initialize();
      MusicsDatabase.Initialize();
      HatsDatabase.Initialize();
      CannonsDatabase.Initialize();
      CurrencyManager.Initialize();
      PurchaseReceiver.Subscribe();
      LevelStateManager.Initialize(new DefaultLevelStateNotifier());
      MapMessageCentral.Create();
      MapUnlocker.UnlockStartLevelsAndMapElements();

      var services = new Dictionary<string, string>();
      foreach (var line in Resources.Load<TextAsset>(SERVICES_SETTINGS).text.Split('\n'))
      {
        // Splitting into at most two parts keeps any further '=' in the value, e.g. "a=b=c" gives
        // key "a" and value "b=c"; lines without '=' are skipped, and a repeated key keeps its
        // last value.
        var setting = line.Split(new[] { '=' }, 2);
        if (setting.Length == 2) services[setting[0].Trim()] = setting[1].Trim();
      }
      // A key missing from the settings makes the indexer throw KeyNotFoundException and ends
      // Awake there; decimals are parsed with the invariant culture, so "0.5" reads the same under
      // any device locale.
      AnalyticsManager.Initialize(new UnityConsolePlugin(),
        new RemoteJSONPlugin(services["analyticsUrl"], AdsMediator.Instance.StartCoroutine, float.Parse(services["appVersion"], CultureInfo.InvariantCulture)),
        new FlurryPlugin(services["flurryKey"], bool.Parse(services["flurryCollapseParameters"])));
      AdsMediator.Instance.Init(new List<IAdProvider> {
        new AdColonyProvider(services["appVersion"], services["adColonyAppId"], services["adColonyZone"]),
        new AdMobProvider(services["adMobUnitId"]),
        new AppLovinProvider(services["appLovinSdkKey"]),
        new ChartboostProvider() }, float.Parse(services["interstitialCooldown"], CultureInfo.InvariantCulture));
      // The second action puts back the player's saved mute setting instead of unmuting, so a
      // muted player stays muted after a video.
      AdsMediator.Instance.SetVideoActions(() => SoundController.Mute(true, false), () => SoundController.Mute(SaveManager.IsMuted(), false), watched => Debug.Log("Video watched: " + watched));
      // The slot length is turned into ticks, e.g. 30 minutes gives 18,000,000,000, and the
      // manager is handed the same persistent store.
      AdsMediator.Instance.SetVideoCooldownManager(new SlotVideoCooldownManager(int.Parse(services["videoSlots"]),
        TimeSpan.FromMinutes(double.Parse(services["videoSlotMinutes"], CultureInfo.InvariantCulture)).Ticks, PersistenceBridge.PersistenceManager));
      CloudIdentification.Initialize(services["cloudGameId"], services["cloudHost"]);
      ExternalSettingsManager.Initialize(new HardcodedSettingsObject());
      ExternalSettingsManager.Instance.UpdateFromServer();
      // The first-session listener is created only while the stored flag says that event has not
      // been broadcast.
      if (!SaveManagerAdditions.BroadcastedFirstSessionClosedTheGameOrOpenedLevel())
      {
        FirstSessionClosedTheGameOrOpenedFirstLevelListener.Create();
      }

      SoundController.Initialize();
      new GameObject("SoundManager").AddComponent<SoundManager>();
      peldador.Utils.LayerSystem.LayerManager.ButtonSoundEffect = new peldador.SoundManagerPro.SMProButtonEffect();

      LocalizationManager.Initialize(new M2HLocalizationParser(), Application.systemLanguage);
      ReviewManager.ReviewMethod = new URLReviewMethod(Resources.Load<TextAsset>(REVIEW_URL_SETTINGS).text.Trim());
    }

    void Start()
    {
      // Loads the splash scene by the name of its Scenes value.
      Application.LoadLevel(Scenes.Splash.ToString());
    }
  }
}
