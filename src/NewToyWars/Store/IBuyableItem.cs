/*
 * Exposes the alias under which an item is known to the store.
 */
namespace peldador.NewToyWars.Store
{
	public interface IBuyableItem
	{
		string StoreAlias { get; }
	}
}
