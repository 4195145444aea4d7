using System;
using Billing;

namespace peldador.Purchasing
{
	/// <summary>
	/// Real-money purchases through billing.
	/// </summary>
	public static class PurchaseManager
	{
		/// <summary>
		/// Raised with the product id of each paid purchase.
		/// </summary>
		public static event PurchaseItemHandler PurchaseSuccessful;

		/// <summary>
		/// "" when billing knows no price for the product.
		/// </summary>
		public static string GetItemPrice(string itemIdentifier)
		{
			return BillingService.GetPrice(itemIdentifier);
		}

		/// <summary>
		/// onFinished runs once billing has answered, paid or not.
		/// </summary>
		public static void BuyItem(string itemIdentifier, Action onFinished)
		{
			BillingService.RequestPurchase(itemIdentifier, (paid) =>
			{
				if (paid && PurchaseSuccessful != null)
				{
					PurchaseSuccessful(itemIdentifier);
				}
				onFinished();
			});
		}
	}
}
