/*
 * Loads the map indicator prefab from Resources on every call, instantiates it and returns its
 * MapIndicator component, which is null when the prefab lacks one.
 */
using UnityEngine;

namespace peldador.MedievalToyWars.Map
{
    /// <summary>
    /// Makes map indicators from their prefab.
    /// </summary>
    public static class MapIndicatorManager
    {
        private const string MAP_INDICATOR_PREFAB_PATH = "Prefabs/Map/MapIndicator";

        public static MapIndicator CreateMapIndicator()
        {
            return ((GameObject)Object.Instantiate(Resources.Load(MAP_INDICATOR_PREFAB_PATH))).GetComponent<MapIndicator>();
        }
    }
}
