/*
 * Cannon version of the generic skin card: it shows under the Cannons tab, reads the chosen cannon
 * from SkinCentral, and asks SkinCentral whether this card's item alias is available.
 */
using peldador.MedievalToyWars.Skins;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The card of a cannon.
    /// </summary>
    public class CannonCard : SkinCard<CannonStoreItem>
    {
        protected override StoreTabs Tab
        {
            get { return StoreTabs.Cannons; }
        }

        protected override string ActualSkin
        {
            get { return SkinCentral.GetActualCannon(); }
        }

        protected override bool IsAvailable
        {
            get { return SkinCentral.IsCannonAvailable(StoreItem.Alias); }
        }
    }
}
