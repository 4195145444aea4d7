/*
 * Cannon skin item that pairs an alias with a localization key and takes its name from the cannons
 * localization session. It becomes the current cannon only when SkinCentral reports the alias
 * available.
 */
using peldador.MedievalToyWars.Skins;

namespace peldador.MedievalToyWars.Store
{
    public class CannonStoreItem : SkinStoreItem
    {
        /// <summary>
        /// For example "TribalCannon".
        /// </summary>
        private const string STORE_ALIAS_FORMAT = "{0}Cannon";

        public CannonStoreItem(string alias, string localizedNameKey) : base(alias, localizedNameKey)
        {
        }

        protected override string NameSession
        {
            get { return LocalizationReferences.Sessions.CANNONS; }
        }

        public override string StoreAlias
        {
            get { return string.Format(STORE_ALIAS_FORMAT, Alias); }
        }

        /// <summary>
        /// The result tells the caller whether the cannon was applied; a locked alias returns false
        /// and leaves the current cannon unchanged.
        /// </summary>
        public override bool UseSkin()
        {
            if (SkinCentral.IsCannonAvailable(Alias))
            {
                SkinCentral.SetActualCannon(Alias);
                return true;
            }
            return false;
        }
    }
}
