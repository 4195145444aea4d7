/*
 * Pairs a name with an index as a value type that is set only through serialization. Group uses it
 * to mark the first locked level.
 */
namespace peldador.NewToyWars.Serializables
{
    using System;
    using UnityEngine;

    [Serializable]
    public struct LevelConstraint
    {
        [SerializeField]
        private string _name;
        [SerializeField]
        private int _index;

        [HideInInspector]
        public string Name { get { return _name; } }
        [HideInInspector]
        public int Index { get { return _index; } }
    }
}
