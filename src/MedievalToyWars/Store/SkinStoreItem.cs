using peldador.NewToyWars.Store;
using peldador.Utils;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// A skin of the Hats or Cannons asset as the store offers it.
    /// </summary>
    public abstract class SkinStoreItem : IStoreItem, IBuyableItem
    {
        private readonly string _mAlias;
        private readonly string _mLocalizedNameKey;

        protected SkinStoreItem(string alias, string localizedNameKey)
        {
            _mAlias = alias;
            _mLocalizedNameKey = localizedNameKey;
        }

        /// <summary>
        /// The skin's alias in its asset.
        /// </summary>
        public string Alias
        {
            get { return _mAlias; }
        }

        public string LocalizedNameKey
        {
            get { return _mLocalizedNameKey; }
        }

        /// <summary>
        /// The skin's name in the player's language.
        /// </summary>
        public string Name
        {
            get { return LocalizationManager.GetText(NameSession, _mLocalizedNameKey); }
        }

        /// <summary>
        /// The language sheet of the name.
        /// </summary>
        protected abstract string NameSession { get; }

        /// <summary>
        /// The shop package and billing product of the skin.
        /// </summary>
        public abstract string StoreAlias { get; }

        /// <summary>
        /// Equips the skin when it is available; true when it did.
        /// </summary>
        public abstract bool UseSkin();
    }
}
