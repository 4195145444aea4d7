using UnityEngine;
using peldador.Utils;

namespace peldador.MedievalToyWars
{
  /// <summary>
  /// The one object of the Boot scene: creates the game's services, then loads the splash.
  /// </summary>
  public class BootLoader : MonoBehaviour
  {
    void Awake()
    {
      GameTimeScheduler.Create();
      NextFrameScheduler.Create();
    }

    void Start()
    {
      Application.LoadLevel(Scenes.Splash.ToString());
    }
  }
}
