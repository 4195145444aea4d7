/*
 * A single update step, run through Run.
 */
namespace peldador.Utils.UpdateSystem
{
	public interface IUpdate
	{
		void Run ();
	}
}
