using System;
using peldador.MedievalToyWars.Store;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The skin on sale, whether it is the first or the last offer, and what runs on close (true
	/// when bought).
	/// </summary>
	public class SaleDatapack
	{
		public SaleDatapack(SkinStoreItem storeItem, bool isFirstTime, Action<bool> onClose)
		{
			StoreItem = storeItem;
			IsFirstTime = isFirstTime;
			OnClose = onClose;
		}

		public SkinStoreItem StoreItem { get; private set; }

		public bool IsFirstTime { get; private set; }

		public Action<bool> OnClose { get; private set; }
	}
}
