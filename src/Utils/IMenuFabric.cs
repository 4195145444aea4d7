/*
 * Creates menus of a BaseMenuBehaviour type and destroys given ones.
 */
namespace peldador.Utils
{
	public interface IMenuFabric
	{
		T Create<T> () where T:BaseMenuBehaviour;
		void Destroy (BaseMenuBehaviour menu);
	}
}
