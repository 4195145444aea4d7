using UnityEngine;
using peldador.MedievalToyWars.Databases;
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
    /// The store's review page.
    /// </summary>
    private const string REVIEW_URL_SETTINGS = "Settings/ReviewUrl";

    void Awake()
    {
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
      LevelStateManager.Initialize(new DefaultLevelStateNotifier());
      MapMessageCentral.Create();
      MapUnlocker.UnlockStartLevelsAndMapElements();
      LocalizationManager.Initialize(new M2HLocalizationParser(), Application.systemLanguage);
      ReviewManager.ReviewMethod = new URLReviewMethod(Resources.Load<TextAsset>(REVIEW_URL_SETTINGS).text.Trim());
    }

    void Start()
    {
      Application.LoadLevel(Scenes.Splash.ToString());
    }
  }
}
