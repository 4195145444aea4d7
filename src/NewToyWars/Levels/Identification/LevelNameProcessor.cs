/*
 * Converts between levels and gameplay scene names. It builds a name from "Level_" plus the
 * level's underscore string and parses such names back, treating any scene without that prefix as
 * non-gameplay.
 */
using UnityEngine;
using peldador.MedievalToyWars;

namespace peldador.NewToyWars.Levels.Identification
{
  /// <summary>
  /// Gameplay scenes are named after their level: "Level_1_0_0".
  /// </summary>
  public static class LevelNameProcessor
  {
    private const string LEVEL_SCENE_PREFIX = "Level_";

    public static string GetLevelSceneName(LevelIdentification levelIdentification)
    {
      return LEVEL_SCENE_PREFIX + levelIdentification.ToUnderscoreString();
    }

    public static bool IsGameplayLevel(string sceneName)
    {
      // A scene counts as gameplay only when the prefix is present and FromStringValue yields a
      // non-null identification.
      return GetLevelIdentification(sceneName) != null;
    }

    /// <summary>
    /// Also keeps LoadingManagerAdditions.HigherLevelPlayed up to the loaded level.
    /// </summary>
    public static LevelIdentification GetCurrentLevelIdentification()
    {
      var levelIdentification = GetLevelIdentification(Application.loadedLevelName);
      // This runs on every call, including when the scene is not a level and the identification is
      // null.
      LoadingManagerAdditions.OnLevelLoaded(levelIdentification);
      return levelIdentification;
    }

    private static LevelIdentification GetLevelIdentification(string sceneName)
    {
      // A null or unprefixed name, such as "Menu", returns null before any parsing; "Level_1_0_0"
      // passes "1_0_0" on to the parser.
      if (sceneName == null || !sceneName.StartsWith(LEVEL_SCENE_PREFIX))
      {
        return null;
      }
      return LevelIdentification.FromStringValue(sceneName.Substring(LEVEL_SCENE_PREFIX.Length));
    }
  }
}
