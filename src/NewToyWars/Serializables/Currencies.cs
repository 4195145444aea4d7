/*
 * Holds a designer-configured list of currency types as a scriptable asset and exposes it through
 * a read-only property.
 */
namespace peldador.NewToyWars.Serializables
{
    using Finance;
    using FullInspector;
    using UnityEngine;

    public class Currencies : BaseScriptableObject
    {
        [SerializeField]
        private BaseCurrencyType[] _availableCurrencies;

        [HideInInspector]
        public BaseCurrencyType[] AvailableCurrencies { get { return _availableCurrencies; } }
    }
}
