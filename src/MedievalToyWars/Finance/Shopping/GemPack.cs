using System;
using peldador.NewToyWars.Finance;
using peldador.NewToyWars.Finance.Shopping;
using UnityEngine;

namespace peldador.MedievalToyWars.Finance.Shopping
{
    /// <summary>
    /// The listener of a gems package: buying it, paid with real money or given for a video,
    /// credits its gems.
    /// </summary>
    [Serializable]
    public class GemPack : IOnBuyListener
    {
        [SerializeField]
        private float _gems;

        public void OnBuy(Price? price)
        {
            CurrencyManager.Instance.GetCurrency<BaseCurrencyType>(TypeOfCurrencies.Diamonds.ToString()).AddValue(_gems);
        }
    }
}
