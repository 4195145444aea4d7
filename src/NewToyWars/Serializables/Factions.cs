/*
 * Stores faction names set in the inspector and converts between a faction's name and its position
 * in that array.
 */
namespace peldador.NewToyWars.Serializables
{
    using UnityEngine;
    using Utils;

    public class Factions : ScriptableObject
    {
        [SerializeField]
        private string[] _factionsNames;

        public string[] FactionsNames { get { return _factionsNames; } }

        public int GetIndex(string factionName)
        {
            return FactionsNames.IndexOf(factionName);
        }

        public string GetFactionName(int index)
        {
            // An index outside the array bounds throws IndexOutOfRangeException.
            return FactionsNames[index];
        }
    }
}
