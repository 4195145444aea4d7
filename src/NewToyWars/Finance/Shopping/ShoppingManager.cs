using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Serializables;
using peldador.Utils;

namespace peldador.NewToyWars.Finance.Shopping
{
	/// <summary>
	/// Buys the packages of the ShopItems asset with the currencies of CurrencyManager.
	/// </summary>
	public static class ShoppingManager
	{
		private static ShopItems sShopItems;

		/// <summary>
		/// The asset is loaded on first use.
		/// </summary>
		private static ShopItems ShopItems
		{
			get
			{
				if (sShopItems == null)
				{
					sShopItems = new BaseDatabase<ShopItems>().Entries;
				}
				return sShopItems;
			}
		}

		public static string[] GetShopPackages()
		{
			return ShopItems.GetPackages().ToArray();
		}

		/// <summary>
		/// Empty, never null, for a package without prices.
		/// </summary>
		public static Price[] GetLocalPrices(string alias)
		{
			return ShopItems.GetPackage(alias).Prices;
		}

		/// <summary>
		/// True when the package has a price in the currency, the currency covers it and none of
		/// the package's durable goods is bought yet.
		/// </summary>
		public static bool CanBuy(string alias, string currencyAlias)
		{
			ShopPackage package = ShopItems.GetPackage(alias);
			Price? price = GetPrice(package, currencyAlias);
			if (price == null)
			{
				return false;
			}
			foreach (object good in package.Goods)
			{
				if (good is DurableGood && IsDurableGoodBuyed((DurableGood)good))
				{
					return false;
				}
			}
			return CurrencyManager.Instance.GetCurrency<BaseCurrencyType>(currencyAlias).Value >= price.Value.Amount;
		}

		/// <summary>
		/// Takes the price without checking CanBuy, marks the durable goods bought and tells the
		/// package's listener. A null currency gives the package without a price, as a paid
		/// real-money product or a reward does. The flag and additionalData are not read here.
		/// </summary>
		public static void Buy(string alias, string currencyAlias, bool flag, object additionalData)
		{
			ShopPackage package = ShopItems.GetPackage(alias);
			Price? price = currencyAlias == null ? (Price?)null : GetPrice(package, currencyAlias).Value;

			if (price != null)
			{
				CurrencyManager.Instance.GetCurrency<BaseCurrencyType>(currencyAlias).AddValue(-price.Value.Amount);
			}
			foreach (object good in package.Goods)
			{
				if (good is DurableGood)
				{
					SaveManager.SetDurableGoodBuyed((DurableGood)good, true);
				}
			}
			if (package.OnBuyListener != null)
			{
				package.OnBuyListener.OnBuy(price);
			}
		}

		/// <summary>
		/// The package's first good of type T, or null when it has none.
		/// </summary>
		public static T SearchBuyableGood<T>(string alias) where T : class
		{
			foreach (object good in ShopItems.GetPackage(alias).Goods)
			{
				if (good is T)
				{
					return (T)good;
				}
			}
			return null;
		}

		public static bool IsDurableGoodBuyed(DurableGood durableGood)
		{
			return SaveManager.IsDurableGoodBuyed(durableGood);
		}

		private static Price? GetPrice(ShopPackage package, string currencyAlias)
		{
			foreach (Price price in package.Prices)
			{
				if (price.CurrencyAlias == currencyAlias)
				{
					return price;
				}
			}
			return null;
		}
	}
}
