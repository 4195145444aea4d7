using System;
using peldador.MedievalToyWars.Skins;
using peldador.NewToyWars.Finance.Shopping;
using UnityEngine;

namespace peldador.MedievalToyWars.Finance.Shopping.Durables
{
    /// <summary>
    /// The listener of a cannon's package: buying the package by any path, with or without a
    /// price, makes the cannon available.
    /// </summary>
    [Serializable]
    public class CannonDurable : IOnBuyListener
    {
        [SerializeField]
        private string _cannonAlias;

        public void OnBuy(Price? price)
        {
            SkinCentral.SetIsCannonAvailable(_cannonAlias, true);
        }
    }
}
