using System;
using UnityEngine;

namespace peldador.NewToyWars.Finance.Shopping
{
	/// <summary>
	/// A package of the ShopItems asset: its prices, one for each currency that buys it, and the
	/// goods that buying it gives.
	/// </summary>
	[Serializable]
	public class ShopPackage
	{
		[SerializeField]
		private Price[] _prices = new Price[0];

		/// <summary>
		/// Goods of any kind; a DurableGood stays bought.
		/// </summary>
		[SerializeField]
		private object[] _goods = new object[0];

		/// <summary>
		/// Told of each purchase; may be null.
		/// </summary>
		[SerializeField]
		private IOnBuyListener _onBuyListener;

		public Price[] Prices
		{
			get { return _prices; }
		}

		public object[] Goods
		{
			get { return _goods; }
		}

		public IOnBuyListener OnBuyListener
		{
			get { return _onBuyListener; }
		}
	}
}
