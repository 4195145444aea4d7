using System;
using UnityEngine;

namespace peldador.NewToyWars.Finance.Shopping
{
	/// <summary>
	/// An amount of one currency, named by its alias.
	/// </summary>
	[Serializable]
	public struct Price
	{
		[SerializeField]
		private string _currencyAlias;

		[SerializeField]
		private float _amount;

		public string CurrencyAlias
		{
			get { return _currencyAlias; }
		}

		public float Amount
		{
			get { return _amount; }
		}
	}
}
