using peldador.NewToyWars;
using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Map;

namespace peldador.MedievalToyWars.Map
{
    /// <summary>
    /// Group constraints (gates) on the map, beside MapUnlocker.
    /// </summary>
    public static class MapUnlockerExtensions
    {
        /// <summary>
        /// Frees the group constraint and opens the map elements tied to it. True if anything
        /// changed.
        /// </summary>
        public static bool TryUnlockAssociatedMapElements(LevelIdentification groupConstraint)
        {
            var changed = false;

            if (!SaveManager.IsGroupConstraintFree(groupConstraint))
            {
                SaveManager.SetGroupConstraintFree(groupConstraint, true);
                changed = true;
            }

            foreach (var mapElementIdentification in MapElementsDatabase.Instance.Entries.GetMapElementsAssociatedWithConstraint(groupConstraint))
            {
                if (MapUnlocker.SetIsMapElementVisible(mapElementIdentification, true))
                {
                    MapUnlocker.UnlockMapElement(mapElementIdentification);
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// Whether the save holds the group constraint free; nothing in the game frees one ahead
        /// of time.
        /// </summary>
        public static bool IsGroupConstraintFreeOrWillBeFree(this LevelIdentification groupConstraint)
        {
            return SaveManager.IsGroupConstraintFree(groupConstraint);
        }
    }
}
