namespace peldador.MedievalToyWars.Finance.Shopping
{
    using peldador.MedievalToyWars.ChapterDecoration;
    using peldador.NewToyWars.Finance;
    using peldador.NewToyWars.Levels.Identification;
    using UnityEngine;

    /// <summary>
    /// How a currency is shown beside a price: its icon sprite and its text colour.
    /// </summary>
    public static class CurrencyExtensions
    {
        /// <summary>
        /// For example "StarsIcon".
        /// </summary>
        private const string ICON_ALIAS_FORMAT = "{0}Icon";

        public static string GetIconAlias(this string currencyAlias)
        {
            return string.Format(ICON_ALIAS_FORMAT, currencyAlias);
        }

        public static BaseCurrencyType GetCurrency(this string currencyAlias)
        {
            return CurrencyManager.Instance.GetCurrency<BaseCurrencyType>(currencyAlias);
        }

        /// <summary>
        /// A chapter's currency takes the chapter's colour; any other is white.
        /// </summary>
        public static Color GetTextColor(this BaseCurrencyType currency)
        {
            ChapterCurrencyType chapterCurrency = currency as ChapterCurrencyType;
            if (chapterCurrency == null)
            {
                return Color.white;
            }
            return ChapterDataRetriever.GetCurrencyTextColor(new ChapterIdentification(chapterCurrency.ChapterId));
        }
    }
}
