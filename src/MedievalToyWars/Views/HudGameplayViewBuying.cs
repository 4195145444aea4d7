using System;
using peldador.MedievalToyWars.Finance.Shopping;

namespace peldador.MedievalToyWars.Views
{
	public partial class HudGameplayView
	{
		/// <summary>
		/// Buys the consumable with diamonds, offering a video or the store when short (as
		/// TryBuyItWithDiamonds), then uses it; else the default cannot-buy message.
		/// </summary>
		public void TryToUseConsumableBuying(Consumables consumable, bool offerVideo, bool offerStore, Action onUsed)
		{
			this.TryBuyItWithDiamonds(consumable.ToShopPackageAlias().ToString(), offerVideo, offerStore, () =>
			{
				UseConsumable(consumable);
				onUsed();
			}, ShoppingManagerExtensions.ShowDefaultCantBuyMessage);
		}
	}
}
