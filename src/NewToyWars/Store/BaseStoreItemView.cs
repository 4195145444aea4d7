using UnityEngine;

namespace peldador.NewToyWars.Store
{
	/// <summary>
	/// The view of a store item, bound by its builder. Leaves Awake and OnDestroy to subclasses.
	/// </summary>
	public abstract class BaseStoreItemView<TStoreItem> : MonoBehaviour where TStoreItem : IStoreItem
	{
		[SerializeField]
		private TStoreItem _storeItem;

		public TStoreItem StoreItem
		{
			get { return _storeItem; }
			internal set
			{
				_storeItem = value;
				OnStoreItemBound();
			}
		}

		/// <summary>
		/// Shows the bound item; called by the builder.
		/// </summary>
		protected virtual void OnStoreItemBound()
		{
		}

		public abstract void Remove();
	}
}
