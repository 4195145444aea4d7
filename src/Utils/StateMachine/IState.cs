/*
 * A state that runs against its owner.
 */
namespace peldador.Utils.StateMachine
{
	public interface IState<TOwner>
	{
		void Run (TOwner owner);
	}
}
