using peldador.NewToyWars.Finance.Shopping;
using peldador.Purchasing;

namespace peldador.MedievalToyWars.Finance.Shopping
{
    /// <summary>
    /// Hands each paid real-money product to the game: the package of the same alias, or for
    /// "{StoreAlias}_Sale" the package StoreAlias, given without a price; its listener gives
    /// the content.
    /// </summary>
    public static class PurchaseReceiver
    {
        private const string SALE_SUFFIX = "_Sale";

        /// <summary>
        /// Once, however often the start runs.
        /// </summary>
        public static void Subscribe()
        {
            PurchaseManager.PurchaseSuccessful -= OnPurchaseSuccessful;
            PurchaseManager.PurchaseSuccessful += OnPurchaseSuccessful;
        }

        private static void OnPurchaseSuccessful(string itemIdentifier)
        {
            string alias = itemIdentifier.EndsWith(SALE_SUFFIX) ? itemIdentifier.Substring(0, itemIdentifier.Length - SALE_SUFFIX.Length) : itemIdentifier;
            ShoppingManager.Buy(alias, null, false, null);
        }
    }
}
