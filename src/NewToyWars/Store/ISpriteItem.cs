/*
 * Exposes the integer sprite id of an item.
 */
namespace peldador.NewToyWars.Store
{
	public interface ISpriteItem
	{
		int SpriteId { get; }
	}
}
