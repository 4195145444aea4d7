/*
 * Turns a fixed sequence of items into store card views. Each view is popped from the pool by
 * prefab path and given its item. BuildFiltering does this for every item the predicate accepts,
 * in the sequence's own order.
 */
using System;
using System.Collections.Generic;
using peldador.NewToyWars.Store;
using peldador.Utils;

namespace peldador.MedievalToyWars.Store
{
    /// <summary>
    /// Builds the cards of a store table: pops the card prefab from its pool and binds the item.
    /// </summary>
    public class StoreBuilder<TStoreItem, TStoreItemView> : IStoreBuilder<TStoreItem, TStoreItemView>
        where TStoreItem : IStoreItem
        where TStoreItemView : BaseStoreItemView<TStoreItem>
    {
        private readonly string mPrefabPath;
        private readonly IEnumerable<TStoreItem> mItems;

        public StoreBuilder(string prefabPath, IEnumerable<TStoreItem> items)
        {
            mPrefabPath = prefabPath;
            mItems = items;
        }

        public TStoreItemView Build(TStoreItem storeItem)
        {
            // Each Build takes one view from the pool under mPrefabPath, so building a whole table
            // draws one pooled view per item.
            TStoreItemView view = PoolManager.Instance.PopWithoutPoolElementOutsideDatabase<TStoreItemView>(mPrefabPath);
            view.StoreItem = storeItem;
            return view;
        }

        public IEnumerable<TStoreItemView> BuildAll()
        {
            // A predicate that accepts everything makes BuildAll return one view per entry of
            // mItems.
            return BuildFiltering(item => true);
        }

        public IEnumerable<TStoreItemView> BuildFiltering(Predicate<TStoreItem> filter)
        {
            // Views are built eagerly into a list, so the pool is drawn from when this is called,
            // not when the result is enumerated. An empty source, or a filter that rejects every
            // item, gives an empty list.
            List<TStoreItemView> views = new List<TStoreItemView>();
            foreach (TStoreItem item in mItems)
            {
                if (filter(item))
                {
                    views.Add(Build(item));
                }
            }
            return views;
        }
    }
}
