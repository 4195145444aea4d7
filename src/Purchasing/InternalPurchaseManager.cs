using System;

namespace peldador.Purchasing
{
	/// <summary>
	/// The game's side of a real-money purchase: the price to show and the purchase popup.
	/// </summary>
	public static class InternalPurchaseManager
	{
		/// <summary>
		/// Raised when a purchase's result is done, paid or not.
		/// </summary>
		public static event Action OnClosePopupView;

		/// <summary>
		/// "" when the item is unknown.
		/// </summary>
		public static string GetLocalizedItemPrice(string alias)
		{
			return PurchaseManager.GetItemPrice(alias);
		}

		public static void BeginPurchasing(string alias)
		{
			PurchaseManager.BuyItem(alias, () =>
			{
				if (OnClosePopupView != null)
				{
					OnClosePopupView();
				}
			});
		}
	}
}
