using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using peldador.Ads;
using peldador.Analytics;
using peldador.MedievalToyWars;
using peldador.NewToyWars.Map;
using peldador.Utils.Pause;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
  /// <summary>
  /// Starts the game as the host does: a fresh engine, the Boot scene with the start object, run
  /// until it has loaded the next scene. Saves start empty unless kept from the last start.
  /// </summary>
  static class GameRun
  {
    public static void Start(bool keepSaves = false)
    {
      if (!keepSaves)
      {
        Engine.PlayerPrefsPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid() + ".json");
      }
      Engine.Reset();
      // As in a fresh process: an AdsMediator object (its static constructor made the first, which
      // Reset destroyed) and no analytics plugins.
      if (AdsMediator.Instance == null)
      {
        typeof(AdsMediator).GetProperty("Instance").SetValue(null, new GameObject("AdsMediator").AddComponent<AdsMediator>());
      }
      ((List<IAnalyticsPlugin>)typeof(AnalyticsManager).GetField("mPlugins", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
      // No retries counted, no pause and nothing pending on the map yet, as in a fresh process
      // (these are static).
      RetryCounters.LevelRetryCounter.ClearAllCounters();
      typeof(PhysicsPauseManager).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
      UnlockAdvisor.IsPending = false;
      // Nor a music fade left running by a chapter unlock.
      SoundController.RemoveAllLowerLocks();
      var fade = typeof(SoundController).GetField("sCurrentVolumeFadeOperation", BindingFlags.NonPublic | BindingFlags.Static);
      fade.SetValue(null, System.Enum.ToObject(fade.FieldType, 0));
      Engine.Seed(1);
      Engine.RegisterScene(Scenes.Boot.ToString(), () => new GameObject(Scenes.Boot.ToString()).AddComponent<BootLoader>());
      Engine.RegisterScene(Scenes.Map.ToString(), () => Object.Instantiate(Resources.Load<GameObject>("Prefabs/Scenes/Map")));
      Engine.LoadScene(Scenes.Boot.ToString());
      Engine.RunFrames(1);
    }
  }
}
