/*
 * Builds store item views: one for a given item, all of them, or only those matching a predicate.
 */
using System;
using System.Collections.Generic;

namespace peldador.NewToyWars.Store
{
	public interface IStoreBuilder<TStoreItem, TStoreItemView> where TStoreItem : IStoreItem where TStoreItemView : BaseStoreItemView<TStoreItem>
	{
		TStoreItemView Build (TStoreItem storeItem);
		IEnumerable<TStoreItemView> BuildAll ();
		IEnumerable<TStoreItemView> BuildFiltering (Predicate<TStoreItem> filter);
	}
}
