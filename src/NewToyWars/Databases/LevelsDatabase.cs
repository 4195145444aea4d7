/*
 * Loads a Level scriptable object named by the identification's underscore string. Resources.Load
 * returns null when no asset matches, so callers must handle a level that has no data.
 */
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables;
using UnityEngine;

namespace peldador.NewToyWars.Databases
{
    /// <summary>
    /// Loads the level assets from Resources/ScriptableObjects/Levels/{chapter_group_level}.
    /// </summary>
    public static class LevelsDatabase
    {
        public static Level GetLevel(LevelIdentification levelIdentification)
        {
            return Resources.Load<Level>(string.Format("{0}/{1}/{2}", Folders.ScriptableObjects, Folders.Levels, levelIdentification.ToUnderscoreString()));
        }
    }
}
