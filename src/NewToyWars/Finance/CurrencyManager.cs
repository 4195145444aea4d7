using peldador.NewToyWars.Databases;
using peldador.NewToyWars.Levels.Identification;
using peldador.NewToyWars.Serializables;

namespace peldador.NewToyWars.Finance
{
	/// <summary>
	/// The currencies of the Currencies asset. Instance is null until Initialize is called.
	/// </summary>
	public class CurrencyManager
	{
		#region Singleton

		static private CurrencyManager _sInstance;

		static public CurrencyManager Instance
		{
			get
			{
				return _sInstance;
			}
		}

		/// <summary>
		/// Loads the asset and initializes each currency; a later call replaces the instance.
		/// </summary>
		static public void Initialize()
		{
			_sInstance = new CurrencyManager(new BaseDatabase<Currencies>().Entries.AvailableCurrencies);
		}

		#endregion

		private readonly BaseCurrencyType[] _mCurrencies;

		private CurrencyManager(BaseCurrencyType[] currencies)
		{
			_mCurrencies = currencies;
			foreach (var currency in _mCurrencies)
			{
				currency.Initialize();
			}
		}

		/// <summary>
		/// Null when no currency of that type has the alias.
		/// </summary>
		public T GetCurrency<T>(string alias) where T : BaseCurrencyType
		{
			foreach (var currency in _mCurrencies)
			{
				if (currency.Alias == alias)
				{
					return currency as T;
				}
			}
			return null;
		}

		/// <summary>
		/// The currency that the chapter's levels earn; null when the chapter has none.
		/// </summary>
		public BaseCurrencyType GetCurrencyFromChapter(ChapterIdentification chapterIdentification)
		{
			foreach (var currency in _mCurrencies)
			{
				var chapterCurrency = currency as ChapterCurrencyType;
				if (chapterCurrency != null && chapterCurrency.ChapterId == chapterIdentification.ChapterId)
				{
					return chapterCurrency;
				}
			}
			return null;
		}
	}
}
