using System;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The store's opening tab, what opened it and what runs when it closes.
	/// </summary>
	public class StoreDatapack
	{
		public StoreDatapack(StoreTabs tab, OpenStoreIntent intent, Action onClose)
		{
			Tab = tab;
			Intent = intent;
			OnClose = onClose;
		}

		public StoreTabs Tab { get; private set; }

		public OpenStoreIntent Intent { get; private set; }

		public Action OnClose { get; private set; }
	}
}
