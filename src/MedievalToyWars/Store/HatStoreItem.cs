/*
 * Hat skin item that keeps an alias and a localization key and takes its name from the hats
 * localization session. It makes itself the current hat only once SkinCentral says the alias is
 * available.
 */
using peldador.MedievalToyWars.Skins;

namespace peldador.MedievalToyWars.Store
{
    public class HatStoreItem : SkinStoreItem
    {
        /// <summary>
        /// For example "NightElfHat".
        /// </summary>
        private const string STORE_ALIAS_FORMAT = "{0}Hat";

        public HatStoreItem(string alias, string localizedNameKey) : base(alias, localizedNameKey)
        {
        }

        protected override string NameSession
        {
            get { return LocalizationReferences.Sessions.HATS; }
        }

        public override string StoreAlias
        {
            get { return string.Format(STORE_ALIAS_FORMAT, Alias); }
        }

        /// <summary>
        /// The boolean tells the caller whether the hat was applied; a locked hat returns false and
        /// the current hat stays as it was.
        /// </summary>
        public override bool UseSkin()
        {
            if (SkinCentral.IsHatAvailable(Alias))
            {
                SkinCentral.SetActualHat(Alias);
                return true;
            }
            return false;
        }
    }
}
