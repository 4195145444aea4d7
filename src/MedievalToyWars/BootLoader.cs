using UnityEngine;
using peldador.NewToyWars;
using peldador.Utils;
using peldador.NewToyWars.Databases;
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

    void Awake()
    {
      var persistenceSettings = Resources.Load<TextAsset>(PERSISTENCE_SETTINGS).text.Split('\n');
      PersistenceBridge.Initialize(persistenceSettings[0].Trim(), persistenceSettings[1].Trim(), null);
      BundleIdentifierDatabase.Initialize();
      new UpdateSystemManager<float>(new SaveVersionFetcher()).RunUpdates();

      GameTimeScheduler.Create();
      NextFrameScheduler.Create();
    }

    void Start()
    {
      Application.LoadLevel(Scenes.Splash.ToString());
    }
  }
}
