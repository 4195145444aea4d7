/*
 * Describes a serializable group of levels: how many levels it contains, and an optional
 * constraint that marks the first level to lock.
 */
namespace peldador.NewToyWars.Serializables
{
    using System;
    using FullInspector;
    using UnityEngine;

    [Serializable]
    public class Group
    {
        [SerializeField]
        private int _quantityOfLevels;
        /// <summary>
        /// Nullable, so a group can have no locking constraint; the header asks designers for the
        /// index of the first blocked level.
        /// </summary>
        [InspectorMargin(10)]
        [InspectorHeader("Coloque abaixo o índice da primeira fase que será bloqueada")]
        [SerializeField]
        private LevelConstraint? _levelIndexConstraint;

        [HideInInspector]
        public int QuantityOfLevels { get { return _quantityOfLevels; } }
        [HideInInspector]
        public LevelConstraint? LevelIndexConstraint { get { return _levelIndexConstraint; } }
    }
}
