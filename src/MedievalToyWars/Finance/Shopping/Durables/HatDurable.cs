using System;
using peldador.MedievalToyWars.Skins;
using peldador.NewToyWars.Finance.Shopping;
using UnityEngine;

namespace peldador.MedievalToyWars.Finance.Shopping.Durables
{
    /// <summary>
    /// The listener of a hat's package: buying the package by any path, with or without a
    /// price, makes the hat available.
    /// </summary>
    [Serializable]
    public class HatDurable : IOnBuyListener
    {
        [SerializeField]
        private string _hatAlias;

        public void OnBuy(Price? price)
        {
            SkinCentral.SetIsHatAvailable(_hatAlias, true);
        }
    }
}
