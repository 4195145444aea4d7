/*
 * Keeps a dictionary from map element identifications to their settings, serialized through
 * FullInspector, and offers lookups over it. All lookups go through the indexer, so an unknown
 * identification throws KeyNotFoundException. GetMapElementsAssociatedWithConstraint scans every
 * entry lazily and does no work until the caller enumerates its result.
 */
namespace peldador.NewToyWars.Serializables
{
    using System.Collections.Generic;
    using FullInspector;
    using Levels.Identification;
    using Map;
    using UnityEngine;

    public class MapElements : BaseScriptableObject
    {
        [SerializeField]
        private Dictionary<MapElementIdentification, MapElement> _mapElements = new Dictionary<MapElementIdentification, MapElement>();

        public MapElement this[MapElementIdentification identification]
        {
            get
            {
                return _mapElements[identification];
            }
        }

        public bool Contains(MapElementIdentification identification)
        {
            return _mapElements.ContainsKey(identification);
        }

        public IEnumerable<MapElementIdentification> GetAllIdentifications()
        {
            return _mapElements.Keys;
        }

        public LevelIdentification GetAssociatedConstraint(MapElementIdentification mapElementIdentification)
        {
            // Throws KeyNotFoundException for an unknown identification. An element with a null
            // constraint gives null, as does the final return.
            MapElement mapElement = this[mapElementIdentification];
            if (mapElement.AssociatedConstraint != null)
            {
                return mapElement.AssociatedConstraint;
            }

            return null;
        }

        public IEnumerable<MapElementIdentification> GetMapElementsAssociatedWithConstraint(LevelIdentification constraint)
        {
            foreach (MapElementIdentification identification in this.GetAllIdentifications())
            {
                MapElement element = this[identification];
                // Compares with ==, which is reference equality unless LevelIdentification
                // overloads the operator.
                if (element.AssociatedConstraint == constraint)
                {
                    yield return identification;
                }
            }
        }
    }
}
