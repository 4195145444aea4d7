using peldador.NewToyWars.Store;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// A pack of gems; its name is in the COIN_PACKS texts.
    /// </summary>
    public class CoinStoreItem : IStoreItem
    {
        private readonly ShopPackages _mPackage;
        private readonly string _mLocalizedNameKey;

        public CoinStoreItem(ShopPackages package, string localizedNameKey)
        {
            _mPackage = package;
            _mLocalizedNameKey = localizedNameKey;
        }

        public string Alias
        {
            get { return _mPackage.ToString(); }
        }

        public string LocalizedNameKey
        {
            get { return _mLocalizedNameKey; }
        }
    }
}
