/*
 * Lists the chapter identifications and map element identifications to unlock, as a
 * designer-edited asset read through two properties.
 */
namespace peldador.NewToyWars.Serializables
{
    using FullInspector;
    using Levels.Identification;
    using Map;
    using UnityEngine;

    public class LevelsToStart : BaseScriptableObject
    {
        /// <summary>
        /// Chapters and map elements are kept in separate arrays because they use different
        /// identification types.
        /// </summary>
        [SerializeField]
        private ChapterIdentification[] _identificationsToUnlock;
        [SerializeField]
        private MapElementIdentification[] _mapElementsToUnlock;

        [HideInInspector]
        public ChapterIdentification[] IdentificationsToUnlock { get { return _identificationsToUnlock; } }
        [HideInInspector]
        public MapElementIdentification[] MapElementsToUnlock { get { return _mapElementsToUnlock; } }
    }
}
