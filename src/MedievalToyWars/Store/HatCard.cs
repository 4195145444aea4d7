/*
 * Hat version of the generic skin card: it shows under the Hats tab, reads the chosen hat from
 * SkinCentral, and checks this item's alias against SkinCentral's hat availability.
 */
using peldador.MedievalToyWars.Skins;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// The card of a hat.
    /// </summary>
    public class HatCard : SkinCard<HatStoreItem>
    {
        protected override StoreTabs Tab
        {
            get { return StoreTabs.Hats; }
        }

        protected override string ActualSkin
        {
            get { return SkinCentral.GetActualHat(); }
        }

        protected override bool IsAvailable
        {
            get { return SkinCentral.IsHatAvailable(StoreItem.Alias); }
        }
    }
}
