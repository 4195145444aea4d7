/*
 * Gives a store item's alias and the key for its localized name.
 */
namespace peldador.NewToyWars.Store
{
	public interface IStoreItem
	{
		string Alias { get; }
		string LocalizedNameKey { get; }
	}
}
