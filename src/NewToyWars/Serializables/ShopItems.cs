namespace peldador.NewToyWars.Serializables
{
    using System.Collections.Generic;
    using Finance.Shopping;
    using FullInspector;
    using UnityEngine;

    /// <summary>
    /// Represents a collection of items that can be purchased.
    /// </summary>
    public class ShopItems : BaseScriptableObject
    {
        /// <summary>
        /// Key:Alias.
        /// </summary>
        [SerializeField]
        private Dictionary<string, ShopPackage> _packages;

        /// <summary>
        /// Throws KeyNotFoundException for an unknown alias, unlike Musics.GetAudioClip.
        /// </summary>
        public ShopPackage GetPackage(string alias)
        {
            return _packages[alias];
        }

        /// <summary>
        /// Gives the aliases only, and each one is a valid key for GetPackage.
        /// </summary>
        public IEnumerable<string> GetPackages()
        {
            return _packages.Keys;
        }
    }
}
