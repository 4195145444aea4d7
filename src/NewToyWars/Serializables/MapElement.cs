/*
 * Serializable settings for one map element: whether it is visible by default, and the level
 * identification it is tied to.
 */
namespace peldador.NewToyWars.Serializables
{
    using System;
    using Levels.Identification;
    using UnityEngine;

    /// <summary>
    /// Represents a unique Map's Element of the game.
    /// </summary>
    [Serializable]
    public class MapElement
    {
        [SerializeField]
        private bool _defaultVisibilityState;
        /// <summary>
        /// This is the custom attribute from Attributes, not the LevelConstraint struct. The field
        /// may be null, which MapElements treats as having no constraint.
        /// </summary>
        [SerializeField]
        [Attributes.LevelConstraint]
        private LevelIdentification _associatedConstraint;

        [HideInInspector]
        public bool DefaultVisibilityState { get { return _defaultVisibilityState; } }
        [HideInInspector]
        public LevelIdentification AssociatedConstraint { get { return _associatedConstraint; } }
    }
}
